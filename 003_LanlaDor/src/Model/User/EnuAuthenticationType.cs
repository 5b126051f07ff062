
/*
 * Says whether a user authenticates locally or remotely; local is the default value.
 */
namespace LanlaDor.Model.User
{
    public enum EnuAuthenticationType { 
        local,
        remote
    }
}
