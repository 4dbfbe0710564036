/*
 * Runs a blocking loop that accepts one client at a time on a named pipe, reads a single line from
 * each connection and hands it to the caller's callback. Each iteration creates a new server
 * stream and waits for a client. The finally block then disconnects and closes the stream before
 * the loop repeats. Listen never returns normally and blocks its calling thread indefinitely. Any
 * exception, including one thrown by the callback, is rethrown and ends the loop.
 */
using System;
using System.IO.Pipes;
using System.IO;

namespace belnelix.Helper.ProcessCommunication.NamedPipe
{
    /// <summary>
    /// 命名管道服务端监听
    /// </summary>
    public class NamedPipeServer
    {
        /// <summary>
        /// 回调函数
        /// </summary>
        private Callback4Caller mMainCallback;
        public static String GARVERA_DEFAULT_PIPE_NAME="garveraDefault001";
        /// <summary>
        /// 当前使用的命名管道的名字
        /// </summary>
        private string pipeName;

   
        private static char[] deviceFieldSeparator = new char[] { ',' };

        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="message">收到的消息</param>
        public delegate void Callback4Caller(string message);

     
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="callback4Caller">回调函数句柄</param>
        /// <param name="pipeName">命名管道的名字</param>
        public NamedPipeServer(Callback4Caller callback4Caller, string pipeName)
        {
            mMainCallback = callback4Caller;

            this.pipeName = GARVERA_DEFAULT_PIPE_NAME;
            if (!string.IsNullOrEmpty(pipeName))
            {
                this.pipeName = pipeName;
            }
        }


        /// <summary>
        /// 监听
        /// </summary>
        public void Listen()
        {
			NamedPipeServerStream namedPipeServerStream=null;
            while(true)
            {
                try
                {  
                    // This constructor allows one server instance, so a second Listen on the same
                    // name fails while this one holds the pipe.
                    namedPipeServerStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut);
                    if(namedPipeServerStream==null)
                    {
                       break;
                    }
                    StreamReader reader = new StreamReader(namedPipeServerStream);
                    StreamWriter writer = new StreamWriter(namedPipeServerStream);

                    string temp = "";
                    // Blocks until a client such as NamedPipeClient.SendMessage connects.
                    namedPipeServerStream.WaitForConnection();
                    // Only the first line is read. A client that closes without writing yields
                    // null, and the callback is skipped.
                    if ((temp = reader.ReadLine()) != null)
                    {
                        mMainCallback.Invoke(temp);
                    }
  
                }
                catch(Exception e)
                {
                    throw;
                }
                finally
                {
                    if (namedPipeServerStream != null)
                    {
                        // Disconnects only while a client is attached. The stream is then closed
                        // and cleared so the next iteration starts fresh.
                        if (namedPipeServerStream.IsConnected)
                        {
                            namedPipeServerStream.Disconnect();
                        }
                        namedPipeServerStream.Close();
                        namedPipeServerStream = null;

                    }
                }
            }
        }

        }
}
