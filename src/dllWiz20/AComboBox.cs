/*
 * Defines a ComboBox subclass whose constructor only calls the base constructor and adds no
 * behavior.
 */
using System.Windows.Forms;

namespace dllWiz20
{
    public class AComboBox : ComboBox
    {
        public AComboBox() : base()
        {

        }
    }
}
