/*
 * Runs a WebSocket server for one client at a time. Init binds a TCP listener to Main.Instance's
 * address and port, then Open starts a background thread that accepts a client, answers the HTTP
 * upgrade handshake, and hands each data frame's payload to MessageCB until a close frame or end
 * of stream. Close shuts the listener and every tracked client socket, then waits for the thread.
 * mClients is shared between that thread and Close, so each access to it locks it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public class Server
{
      /// <summary>
      /// The 8083 default is replaced by Main.Instance.serverPort in Init.
      /// </summary>
      public int listenPort = 8083;
      private int maxConnections = 20;
      private int packageSize = 4096;

      public Callback ConnectCB;
      public Callback<byte[]> MessageCB;
      /// <summary>
      /// Keyed by the client's remote endpoint text.
      /// </summary>
      private Dictionary<string, Socket> mClients = new Dictionary<string, Socket>();
      private int mIndex = 1;
      private Dictionary<int, byte[]> mBuffs = new Dictionary<int, byte[]>();
      private byte[] result = new byte[1024];
      Socket mListener;
      Thread myThread;

      public void Init()
      {
            //创建IPEndPoint对象（相当于我们去寻找报刊亭做安顿点）
            listenPort = Main.Instance.serverPort;
            // Only the first address that serverIP resolves to is used.
            IPEndPoint addressAndPort = new IPEndPoint(Dns.GetHostAddresses(Main.Instance.serverIP)[0], listenPort);
            //创建Socket对象，相当于创建一份报纸
            //创建ipv4，tcp协议的socket
            mListener = new Socket(addressAndPort.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            //绑定socket与IPEndPoint信息
            mListener.Bind(addressAndPort);
            //完成报刊的印刷过程，允许订阅最大量同时连接数量
            mListener.Listen(maxConnections);
            Debug.Log("服务器已启动，开始监听: " + mListener.LocalEndPoint);

            Open();
      }

      public void Open()
      {
            // Serves one client after another until the listener is closed.
            myThread = new Thread(() =>
            {
                  try
                  {
                        while (true)
                              ListenClientConnect();
                  }
                  catch (ObjectDisposedException)
                  {
                  }
                  catch (Exception e)
                  {
                        // As in Unity, an exception on this thread is logged and ends the thread, not the game.
                        Debug.LogException(e);
                  }
            });
            // A background thread does not keep the process alive on exit.
            myThread.IsBackground = true;
            myThread.Start();
      }

      public void Close()
      {
            mListener?.Close();
            lock (mClients)
            {
                  foreach (Socket client in mClients.Values)
                        client.Close();
                  mClients.Clear();
            }
            // Waits at most one second for the accept thread to finish.
            myThread?.Join(1000);
      }

      public void ListenClientConnect()
      {
            byte[] buffer = new byte[4096];
            try
            {
                  // Blocks until a client connects; the whole session below runs before the next
                  // Accept, so clients are served one after another.
                  Socket client = mListener.Accept();
                  EndPoint addr = client.RemoteEndPoint;
                  lock (mClients)
                        mClients[addr.ToString()] = client;
                  ConnectCB?.Invoke();

                  // The handshake key is read from the bytes of this first Receive alone.
                  int readBuff = client.Receive(buffer);
                  client.Send(PackHandShakeData(GetSecKeyAccetp(buffer, readBuff)));
                  List<byte> frames = new List<byte>();
                  int opcode = 0;
                  // Opcode 8 is the WebSocket close frame.
                  while (opcode != 8)
                  {
                        readBuff = client.Receive(buffer);
                        // A zero-byte Receive means the peer has closed its side.
                        if (readBuff == 0)
                              break;
                        Debug.Log("收到信息: " + buffer + "   " + (MessageCB != null));
                        // Bytes are gathered until a whole frame is there; each data frame's unmasked
                        // payload is handed on alone, and a close frame (opcode 8) ends the connection.
                        frames.AddRange(new ArraySegment<byte>(buffer, 0, readBuff));
                        byte[] payload;
                        // Drains every complete frame gathered so far; stops when ReadFrame
                        // returns -1 for a partial frame or after a close frame.
                        while (opcode != 8 && (opcode = ReadFrame(frames, out payload)) >= 0)
                        {
                              // Opcodes below 8 are data frames (continuation, text, binary);
                              // control frames such as ping and pong are dropped.
                              if (opcode < 8)
                                    MessageCB?.Invoke(payload);
                        }
                  };
                  lock (mClients)
                        mClients.Remove(addr.ToString());
                  client.Close();
            }
            catch (SocketException e)
            {
                  // The exception is logged and the method returns, so the thread loop goes on to
                  // accept the next client.
                  Console.WriteLine("SocketException：" + e);
            }
      }


      /// <summary>
      /// Takes the first whole frame off data and gives its opcode and unmasked payload; -1 while
      /// the frame is not complete yet.
      /// </summary>
      private static int ReadFrame(List<byte> data, out byte[] payload)
      {
            payload = null;
            if (data.Count < 2)
                  return -1;
            // The low seven bits of the second byte hold the length; 126 means a 16-bit length
            // follows in bytes 2 and 3, and 127 a 64-bit one in bytes 2 to 9.
            int length = data[1] & 0x7F;
            int head = length == 126 ? 4 : length == 127 ? 10 : 2;
            // A set mask bit means a 4-byte masking key sits right after the header.
            int mask = (data[1] & 0x80) != 0 ? 4 : 0;
            if (data.Count < head + mask)
                  return -1;
            for (int i = 2; i < head; i++)
                  length = (i == 2 ? 0 : length << 8) | data[i];
            if (data.Count < head + mask + length)
                  return -1;
            payload = new byte[length];
            for (int i = 0; i < length; i++)
                  payload[i] = (byte)(data[head + mask + i] ^ (mask == 0 ? 0 : data[head + i % 4]));
            // The opcode is the low nibble of the first byte; the FIN bit is not checked.
            int opcode = data[0] & 0x0F;
            // Removes the consumed frame so the next call starts at the following one.
            data.RemoveRange(0, head + mask + length);
            return opcode;
      }

      /// <summary>
      /// 打包握手信息
      /// </summary>
      /// <param name="secKeyAccept">Sec-WebSocket-Accept</param>
      /// <returns>数据包</returns>
      private static byte[] PackHandShakeData(string secKeyAccept)
      {
            // Each header ends with CRLF and a blank line closes the response, as the HTTP upgrade
            // requires.
            var responseBuilder = new StringBuilder();
            // The 101 status line tells the client the connection now speaks WebSocket.
            responseBuilder.Append("HTTP/1.1 101 Switching Protocols\r\n");
            responseBuilder.Append("Upgrade: websocket\r\n");
            responseBuilder.Append("Connection: Upgrade\r\n");
            responseBuilder.Append("Sec-WebSocket-Accept: " + secKeyAccept + "\r\n\r\n");
            Console.WriteLine("PackHandShakeData：" + responseBuilder.ToString());
            return Encoding.UTF8.GetBytes(responseBuilder.ToString());
      }


      /// <summary>
      /// 获取Sec-WebSocket-Accept
      /// </summary>
      /// <param name="handShakeBytes">客户端握手信息</param>
      /// <param name="bytesLength">数据长度</param>
      /// <returns></returns>
      private static string GetSecKeyAccetp(byte[] handShakeBytes, int bytesLength)
      {
            string handShakeText = Encoding.UTF8.GetString(handShakeBytes, 0, bytesLength);
            string key = string.Empty;
            // Lazily matches the key header up to its first CRLF.
            Regex r = new Regex("Sec\\-WebSocket\\-Key:(.*?)\\r\\n");
            Match m = r.Match(handShakeText);
            if (m.Groups.Count != 0)
            {
                  // Keeps only the captured value and trims the space after the colon.
                  key = Regex.Replace(m.Value, "Sec\\-WebSocket\\-Key:(.*?)\\r\\n", "$1").Trim();
            }
            // Appends the WebSocket protocol's fixed GUID to the key, hashes it with SHA-1 and
            // Base64-encodes it, which is the value the client checks in Sec-WebSocket-Accept.
            byte[] encryptionString = SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"));
            return Convert.ToBase64String(encryptionString);
      }
}
