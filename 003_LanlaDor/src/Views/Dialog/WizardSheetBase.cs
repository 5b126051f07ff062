/*
 * Delegate passing an updated result object to listeners.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog
{
    public delegate void ResultUpdatedEventhandler(object result);
}
