using System;
using System.Net.Sockets;
using UnityEngine;
using WebSocket4Net;

public class Client : MonoBehaviour
{
    public CallbackWithInt connectCallback;

    public Callback<byte[]> dataReceiveCallback;

    public Callback<string> messageReceiveCallback;

    private WebSocket mWebSocket;

    public ClientStatus status;

    private string mCurrentConnectAddress;

    private bool manualDisconnect;

    public void Init(Callback callback)
    {
        Debug.Log("Init");
    }

    public void SetServer(string serverIP, string serverPort)
    {
        mCurrentConnectAddress = "ws://" + serverIP + ":" + serverPort;
    }

    public void Connect()
    {
        manualDisconnect = false;
        // The old socket's handlers are detached before it is closed, so its Closed event cannot
        // reach WebSocketClosed and report a close for a connection that is being replaced.
        if (mWebSocket != null)
        {
            mWebSocket.Opened -= WebSocketOpened;
            mWebSocket.Error -= WebSocketError;
            mWebSocket.Closed -= WebSocketClosed;
            mWebSocket.DataReceived -= WebSocketDataReceived;
            mWebSocket.MessageReceived -= WebSocketMessageReceived;
            if (mWebSocket.State == WebSocketState.Open || mWebSocket.State == WebSocketState.Connecting)
            {
                mWebSocket.Close();
            }
        }
        mWebSocket = new WebSocket(mCurrentConnectAddress, "", WebSocketVersion.Rfc6455);
        // Status becomes Connecting before Open, and it stays that way until the open, error or
        // close handler overwrites it.
        status = ClientStatus.Connecting;
        mWebSocket.Opened += WebSocketOpened;
        mWebSocket.Error += WebSocketError;
        mWebSocket.Closed += WebSocketClosed;
        mWebSocket.DataReceived += WebSocketDataReceived;
        mWebSocket.MessageReceived += WebSocketMessageReceived;
        mWebSocket.Open();
    }

    /// <summary>
    /// Calls Open again on the socket that already exists, without recreating it or touching
    /// manualDisconnect, so Connect must have run before.
    /// </summary>
    public void Reconnect()
    {
        if (mWebSocket.State == WebSocketState.Open || mWebSocket.State == WebSocketState.Connecting)
        {
            mWebSocket.Close();
        }
        mWebSocket.Open();
    }

    public void Disconnect()
    {
        manualDisconnect = true;
        mWebSocket.Close();
    }

    public void Send(byte[] data)
    {
        // Sends the whole array as one binary frame.
        mWebSocket.Send(data, 0, data.Length);
    }

    private void WebSocketDataReceived(object sender, DataReceivedEventArgs e)
    {
        dataReceiveCallback(e.Data);
    }

    private void WebSocketMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        messageReceiveCallback(e.Message);
    }

    private void WebSocketOpened(object sender, EventArgs e)
    {
        Debug.Log("WebSocketOpened");
        status = ClientStatus.Connected;
        if (connectCallback != null)
        {
            connectCallback(1);
        }
    }

    private void WebSocketClosed(object sender, EventArgs e)
    {
        Debug.Log("WebSocketClosed: " + sender + "   " + e);
        status = ClientStatus.Close;
        if (connectCallback != null)
        {
            // The flag splits the close code: -1 after Disconnect, and -2 for any other close
            // since the last Connect.
            if (!manualDisconnect)
            {
                connectCallback(-2);
            }
            else
            {
                connectCallback(-1);
            }
        }
    }

    private void WebSocketError(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
    {
        Debug.Log("WebSocketError: " + e.Exception);
        status = ClientStatus.Error;
        if (connectCallback != null)
        {
            // An error reports 0 and sets status to Error; any Closed event that follows from the
            // library overwrites both.
            connectCallback(0);
        }
    }
}
