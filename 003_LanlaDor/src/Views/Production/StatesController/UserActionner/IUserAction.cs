/*
 * Contract for user action components that get and set a value, report their result Type, and
 * expose or update configurable objects. A delegate applies a list of configurables together with
 * a component theme.
 */
using LanlaDor.Model.Configurable;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    public delegate void ApplyConfigurableEventHandler(List<ConfigurableObject> configurables, ComponentTheme theme);

    public interface IUserAction
    {      
        object get();
        void set(object o);
        Type getResultType();
        List<ConfigurableObject> getConfigurables();
        void updateConfigurables(List<ConfigurableObject> configurables);
    }
}
