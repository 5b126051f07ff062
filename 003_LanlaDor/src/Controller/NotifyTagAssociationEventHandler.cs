/*
 * Callback signature passing a tag identifier string and an ExternTagMapItem.
 */
using LanlaDor.Controller.Mapping;

namespace LanlaDor.Controller
{
    public delegate void NotifyTagAssociationEventHandler(string strTagID, ExternTagMapItem externTag);
}
