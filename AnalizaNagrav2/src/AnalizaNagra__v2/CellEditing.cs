/*
 * A single process-wide static flag with no logic; any code can set or read it.
 */
namespace AnalizaNagrań_v2
{
    public static class CellEditing
    {
        public static bool IsEdited { get; set; }
    }
}
