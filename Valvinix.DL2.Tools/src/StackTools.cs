/*
 * Reads the current call stack to report the method name or type name of a caller, or both joined
 * by a dot. The parameterless methods pass index 2 to their overloads, which each build a new
 * StackTrace and read the frame at that index.
 */
using System.Diagnostics;

namespace Valvinix.DL2.Tools
{
    public sealed class StackTools
    {
        private StackTools()
        {
            // Do nothing.  Private so it cannot be instantiated.
        }

        /// <summary>
        /// Frame 0 is the overload and frame 1 is this method, so index 2 names the method that
        /// called this one.
        /// </summary>
        public static string GetMethodName()
        {
            return GetMethodName(2);
        }

        public static string GetObjectName()
        {
            return GetObjectName(2);
        }

        public static string GetObjectNameDotMethodName()
        {
            return GetObjectNameDotMethodName(2);
        }

        /// <summary>
        /// When this overload is called directly, index 1 is its caller; an index past the stack
        /// depth makes GetFrame return null, and the next line then throws NullReferenceException.
        /// </summary>
        public static string GetMethodName(int index)
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            StackFrame sf = st.GetFrame(index);
            return sf.GetMethod().Name;
        }

        public static string GetObjectName(int index)
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            StackFrame sf = st.GetFrame(index);
            // ReflectedType.ToString gives the namespace-qualified type name.
            return sf.GetMethod().ReflectedType.ToString();
        }

        public static string GetObjectNameDotMethodName(int index)
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            StackFrame sf = st.GetFrame(index);
            string objectName = sf.GetMethod().ReflectedType.ToString();
            string methodName = sf.GetMethod().Name;
            // Example: a method Run in type Valvinix.DL2.App gives "Valvinix.DL2.App.Run".
            return string.Format("{0}.{1}", objectName, methodName);
        }
    }
}
