/*
 * Step contract: process takes an object and reports success, getResult and getResultType expose
 * the output, and a Callback is stored and read back.
 */
using System;

namespace LanlaDor.Controller.Initialization
{
    public delegate void Callback(object sender);

    public interface IInitProcess
    {
        bool process(object o);

        object getResult();

        Type getResultType();

        string getTranslatedComment();

        void setCallback(Callback callback);

        Callback getCallback();
    }
}
