/*
 * Asks a network time server for the time over UDP and logs the answer. GetNetworkTime resolves
 * the host and chains connect, send and receive, each finished in a SocketAsyncEventArgs callback.
 * The 48-byte request array is handed to the send and reused as the receive buffer, so the reply
 * overwrites the request in place. A failed step logs an error and ends the chain.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System;

public class TimeTest : MonoBehaviour {

        Socket socket;

        void Start()
        {
            GetNetworkTime();
        }

        public void GetNetworkTime()
        { 
            // NTP packets are 48 bytes long. Only the first byte is set here; the rest stay zero.
            byte[] ntpData = new byte[48];
            ntpData[0] = 0x1B;
            

            IPAddress[] addresses = Dns.GetHostEntry("time.windows.com").AddressList;
            // Only the first resolved address is used, on the NTP port 123. An empty AddressList
            // throws IndexOutOfRangeException here.
            IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);

           

            // Connecting a UDP socket sends nothing. It fixes the default remote end point that
            // SendAsync and ReceiveAsync then use.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            SocketAsyncEventArgs sArgs = new SocketAsyncEventArgs { RemoteEndPoint = ipEndPoint };
            EventHandler<SocketAsyncEventArgs> connected = delegate(object sender, SocketAsyncEventArgs e)
            {
                if (e.SocketError == SocketError.Success)
                {
                    SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs { RemoteEndPoint = ipEndPoint };
                    sendArgs.Completed += sArgs_Completed;
                    sendArgs.SetBuffer(ntpData, 0, ntpData.Length);
                    sendArgs.UserToken = ntpData;
                    // The same synchronous-completion rule as ConnectAsync: when SendAsync returns
                    // false, the handler is called directly.
                    if (!socket.SendAsync(sendArgs)) sArgs_Completed(socket, sendArgs);
                }
                else
                {
                    Debug.Log("Connect_Error!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }

                
            };
            sArgs.Completed += connected;

            // A call that completes at once returns false and raises no Completed: its handler runs here.
            if (!socket.ConnectAsync(sArgs)) connected(socket, sArgs);
        }

        /// <summary>
        /// Runs after the send. e.Buffer is the ntpData array, so the receive below writes the
        /// reply into the same 48 bytes, captured as receiveData.
        /// </summary>
        private void sArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                byte[] receiveData = e.Buffer;
                SocketAsyncEventArgs rArgs = new SocketAsyncEventArgs { RemoteEndPoint = e.RemoteEndPoint };
                
                rArgs.SetBuffer(receiveData, 0, receiveData.Length);
                EventHandler<SocketAsyncEventArgs> received = delegate(object o, SocketAsyncEventArgs a)
                {
                    if (a.SocketError == SocketError.Success)
                    {
                        
                        ulong intPart = 0, fractPart = 0;

                        // Bytes 40 to 47 hold the big-endian transmit timestamp: 32 bits of whole
                        // seconds, then a 32-bit fraction of a second. Shifting left 8 bits per
                        // byte assembles each part.
                        for (var i = 40; i <= 43; i++) intPart = (intPart << 8) | receiveData[i];
                        for (var i = 44; i <= 47; i++) fractPart = (fractPart << 8) | receiveData[i];

                        // Converts to milliseconds as seconds*1000 plus fraction*1000/2^32. For
                        // example, intPart 2 and fractPart 0x80000000 give 2000 + 500 = 2500 ms.
                        // Both products stay below 2^42, so the ulong does not overflow.
                        var milliseconds = (intPart * 1000 + (fractPart * 1000) / 0x100000000L);

                        var ts = TimeSpan.FromTicks((long)milliseconds * TimeSpan.TicksPerMillisecond);

                        // Adds the span to the epoch DateTime built here and logs it with no
                        // time-zone conversion.
                        Debug.Log(((new DateTime(1900, 1, 1)) + ts).ToString());

                        
                    }
                    else
                    {
                        Debug.Log("Receive_Error!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    }
                };
                rArgs.Completed += received;

                if (!socket.ReceiveAsync(rArgs)) received(socket, rArgs);
            }
            else
            {
                Debug.Log("Send_Error!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }
        }
}
