/*
 * Delegate reporting whether a production actionner command is valid.
 */
using System.Windows.Controls;
using LanlaDor.Controller.Mapping;

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    public delegate void ReportProductionActionnerCommandEventhandler(object sender, bool valid);
}
