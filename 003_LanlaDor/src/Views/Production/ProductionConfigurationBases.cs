/*
 * Delegate for a production configuration update notice that carries only the sender.
 */
using LanlaDor.Controller.Mapping;
using System.Windows.Controls;

namespace LanlaDor.Views.Production
{
    public delegate void UpdateProductionConfigurationEventHandler(object sender);
}
