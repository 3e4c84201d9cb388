// Stand-in for the native plugin's common parts: the Singleton<T> pattern and the Result/Error models.
using System;

namespace SA.Common.Pattern
{
    public class Singleton<T> where T : class, new()
    {
        private static T instance;
        private static bool registered;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    if (!registered)
                        PluginsHost.OnReset(() => instance = null);
                    registered = true;
                }
                return instance;
            }
        }
    }
}

namespace SA.Common.Models
{
    public class Error
    {
        public int Code;
        public string Message;

        public Error(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }

    public class Result
    {
        public Error Error;

        public Result() { }
        public Result(Error error) { Error = error; }

        public bool IsSucceeded { get { return Error == null; } }
        public bool IsFailed { get { return Error != null; } }
    }
}

namespace UnionAssets.FLE
{
    // The iOS stats manager imports this namespace without using anything from it.
    internal static class NamespaceMarker { }
}
