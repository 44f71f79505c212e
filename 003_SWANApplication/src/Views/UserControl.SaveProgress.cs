/*
 * Delegate for save completion; handlers can set isApplyExit through its ref parameter.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace SWANApplication.Views
{
    public delegate void DelegateSaveCompleted(RunWorkerCompletedEventArgs e, ref bool isApplyExit);
}
