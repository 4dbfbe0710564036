/*
 * Sends one line of text to a named pipe server on the local machine, opening a fresh connection
 * for every call and closing it afterwards. It pairs with NamedPipeServer, which reads a single
 * line per connection, so each SendMessage call delivers at most one message.
 */
using System;
using System.IO;
using System.IO.Pipes;

namespace belnelix.Helper.ProcessCommunication.NamedPipe
{
    /// <summary>
    /// 命名管道客户端
    /// </summary>
    public class NamedPipeClient
    {
        /// <summary>
        /// 回调函数
        /// </summary>
        private Callback4Caller mMainCallback;

        /// <summary>
        /// 当前使用的命名管道的名字
        /// </summary>
        private string pipeName;

        public static String GARVERA_DEFAULT_PIPE_NAME="garveraDefault001";

        private static char[] deviceFieldSeparator = new char[] { ',' };

        /// <summary>
        /// 回调函数
        /// </summary>
        public delegate Int32 Callback4Caller(byte[] data, System.Net.IPEndPoint remoteEP);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="callback4Caller">回调函数句柄</param>
        /// <param name="pipeName">命名管道的名字</param>
        public NamedPipeClient(Callback4Caller callback4Caller, string pipeName)
        {
            mMainCallback = callback4Caller;

            // Falls back to the shared default name when pipeName is null or empty, matching the
            // server's default.
            this.pipeName = GARVERA_DEFAULT_PIPE_NAME;
            if (!string.IsNullOrEmpty(pipeName))
            {
                this.pipeName = pipeName;
            }
        }

        public void SendMessage(params Object[] messages) {
              NamedPipeClientStream nclient = null;
            try
            {
               
                // With no arguments nothing is sent; otherwise only messages[0] is written, using
                // its ToString.
                if(messages.Length>0){
                 nclient = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.None);
                    // Waits up to 1000 ms for a server. On timeout the exception is caught below
                    // and the call returns without sending.
                    nclient.Connect(1000);
                   
                    if(nclient==null||!nclient.IsConnected) return;
                     var reader = new StreamReader(nclient);
                    var writer = new StreamWriter(nclient); 
                    writer.WriteLine(messages[0].ToString());
                    // Flush pushes the buffered line into the pipe before the stream is closed.
                    writer.Flush();
                     nclient.Close();
       
               }
                 
            }
            catch
            { 
            }
            finally {
                if(nclient!=null)
                nclient.Close();
            }
        }

 
    }
}
