/*
 * Enumerations for an extended message box: button sets including Custom, button positions, and
 * results that add Left, Center and Right.
 */
using System.Windows;

namespace SWANApplication
{
    public enum MessageBoxResultEx
    {
        /// <summary>
        /// As the first member, None is the default result.
        /// </summary>
        None,
        OK,
        Yes,
        No,
        Cancel,
        Left,
        Center,
        Right,
    }

    public enum MessageBoxButtonEx
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        Custom,
    }

    public enum MessageBoxButtonPosition
    {
        Left,
        Center,
        Right,
    }
}
