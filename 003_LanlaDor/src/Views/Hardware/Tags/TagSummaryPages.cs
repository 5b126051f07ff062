/*
 * Delegate for unpinning a tag summary, identified by its string key.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.User;
using SyvoMex.Model.Users;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware.Tags
{
    public delegate void UnpinTagSummary(object sender, string key);
}
