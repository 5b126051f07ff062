/*
 * Contract for search boxes that apply a text filter and report their object Type.
 */
using System;

namespace LanlaDor.Views.Navigation.Components
{
    public interface ISearchBoxUserControl
    {
        void updateFilter(string filter);
        Type getObjectType();
    }
}
