/*
 * Builds a text report of an exception. It first lists the source locations of the exception's own
 * stack frames, then the type, source, message and stack trace of the exception and of each inner
 * exception in turn.
 */
using System;
using System.Linq;
using System.Text;
namespace belnelix
{
    public static class ExceptionExtend
    {
        public static string Info(this Exception ex)
        {
            // Passing true asks for file and line information, which exists only when debug
            // symbols are available.
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex,true);
            System.Diagnostics.StackFrame[] sfs = st.GetFrames();
            StringBuilder builder = new StringBuilder();
            if (sfs != null)
            {
                foreach (var item in sfs)
                {
                    if (item.GetFileLineNumber() < 1)
                        continue;
                    builder.Append(string.Format(
                        "->File:{0}\r\nMethod{1}\r\nLineNo{2}\r\n",
                        item.GetFileName(),
                        item.GetMethod().Name,
                        item.GetFileLineNumber()));
                }
            } 
            // The chain is walked from the outermost exception inward, so the outermost
            // exception's block comes first.
            while (ex != null) 
            {
                builder.Append(
                       string.Format("\r\n->ExcetpitonType:{0}\r\nSource{1}\r\nMessage{2}\r\nStackTrace{3}", ex.GetType(), ex.Source, ex.Message, ex.StackTrace)
                       );
                ex = ex.InnerException;
            }
            return builder.ToString();
        }
    }
}
