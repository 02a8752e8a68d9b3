using Microsoft.VisualStudio.Shell;

namespace dllWiz20
{
    public enum WizardResult
    {
        wrNothing = 0, // 0 is the value returned when the program launches. Don't use it
        // Subsequent input forms
        wrOverview = 1001, // Must be non-zero
        wrBlockName,
        wrIOCount,
        wrDataTypes,
        wrCCode,
        wrMenu
    }

    /// <summary>
    /// Members take implicit values from 0 upward, so their order fixes their numbers.
    /// </summary>
    enum VisSimType
    {
        T_NULL,
        T_DOUBLE,
        T_FLOAT,
        T_INT,
        T_LONG,
        T_ULONG,
        T_CHAR,
        T_UCHAR,
        T_SHORT,
        T_USHORT,
        T_STRING,
        T_MAT_DOUBLE,
        T_MAT_COMPLEX,
        T_POINTER,
        T_COMBO_ITEM,
        T_SCALED_INT,
        T_COMPLEX,
        T_MAT_I8,
        T_MAT_I16,
        T_MAT_I32,
        T_MAT_U8,
        T_MAT_U16,
        T_MAT_U32,
        T_STRUCT,
        T_TRIGGER,
        T_STATE_ENUM,

        T_LAST
    };
}
