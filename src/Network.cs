/*
 * Links a network Client's callbacks to the game's frame loop through queues guarded by
 * mQueueLock. ConnectResult and Receive only enqueue. OnFrameUpdate handles one queued connection
 * state per frame, decodes every queued packet into a NetResponse and passes its IDs and body to
 * messageHandleFunction, then sends queued outgoing packets once connected. Request wraps a body
 * in a NetRequest and either sends it, queues it, or reports to trafficHandleFunction, depending
 * on subCmdID, the connection and mRequestKey. Init must run first to attach to Main's client.
 */
using UnityEngine;
using System.Collections.Generic;

//网络连接
public class Network
{
    #region 子类型
    //收包队列
    Queue<byte[]> mDataReceive = new Queue<byte[]>();
    Queue<int> mNetState = new Queue<int>();
    private object mQueueLock = new object();
    #endregion

    #region 变量
    /// <summary>
    /// Compared with the "main|sub" of each response and cleared on a match. While it is non-empty,
    /// requests with a non-negative subCmdID are not sent.
    /// </summary>
    private string mRequestKey = "";
    /// <summary>
    /// Reused for every message, so handlers get the same array, overwritten on the next packet.
    /// </summary>
    private int[] mIntList = new int[4];
    #endregion

    #region 外部变量
    //处理网络库回调的消息处理函数
    public Callback<int[], byte[]> messageHandleFunction;
    //处理网络库连接状态
    public CallbackWithInt connectCB;
    //网络丢失
    public Callback loseClient;
    //网络层
    Client mClient;
    //新按协议号, 去处理 流量加载页
    public Callback<string> trafficHandleFunction;
    #endregion

    #region 外部接口
    public void Init()
    {
        mClient = Main.Instance.client;
        mClient.connectCallback = new CallbackWithInt(ConnectResult);
        mClient.dataReceiveCallback = new Callback<byte[]>(Receive);
        mClient.messageReceiveCallback = new Callback<string>(Message);
    }

    public void OnFrameUpdate(float deltaTime)
    {
        //1.处理网络连接状态变更
        if (mNetState.Count > 0)
        {
            // Only one state is handled per frame, so several quick changes reach connectCB over
            // several frames.
            int result;
            lock (mQueueLock)
            {
                result = mNetState.Dequeue();
            }
            if (connectCB != null)
                connectCB.Invoke(result);
        }

        //2.处理干包
        if (mDataReceive.Count > 0)
        {
            // The lock is held while the whole batch is decoded and handled, so Receive calls wait
            // until messageHandleFunction has run for each packet.
            lock (mQueueLock)
            {
                for (int i = 0, imax = mDataReceive.Count; i < imax; i++)
                {
                    NetResponse response = PackageBuilder.Decode<NetResponse>(mDataReceive.Dequeue());
                    // For example, main 3 and sub 7 give "3|7".
                    string protocol = response.mainCmdID + "|" + response.subCmdID;
                    if (!string.IsNullOrEmpty(mRequestKey) && protocol == mRequestKey)
                    {
                        mRequestKey = "";
                    }
                    Debug.Log("mDataReceive: " + response.mainCmdID + "|" + response.subCmdID
                        + "|" + response.msgID + "|" + response.errorCode
                        + "|" + (response.data != null ? response.data.Length.ToString() : "null"));
                    //返回网络消息
                    mIntList[0] = (int)response.mainCmdID;
                    mIntList[1] = response.subCmdID;
                    mIntList[2] = (int)response.msgID;
                    mIntList[3] = (int)response.errorCode;
                    messageHandleFunction(mIntList, response.data);
                }
            }
        }

        //3.处理请求发包
        if (mClient.status == ClientStatus.Connected)
        {
            // Sends, in order, the packets that Request queued while the client was disconnected.
            if(mDataRequest.Count > 0)
            {
                for (int i = 0, imax = mDataRequest.Count; i < imax; i++)
                {
                    Debug.Log("Update Send QUEUE DATA");
                    mClient.Send(mDataRequest.Dequeue());
                }
            }
        }
    }

    //连接服务器
    public void ConnectServer(string serverIP, string serverPort)
    {
        Debug.Log("ConnectServer:"+serverIP+" "+serverPort);
        mClient.SetServer(serverIP, serverPort);
        mClient.Connect();
    }

    public void ClearState()
    {
        lock (mQueueLock)
        {
            mNetState.Clear();
        }
    }
    
    //重新连接
    public void Reconnect()
    {
        mClient.Reconnect();
    }

    //断开连接
    public void Disconnect()
    {
        mClient.Disconnect();
    }

    //连接状态变更
    public void ConnectResult(int result)
    {
        lock (mQueueLock)
        {
            mNetState.Enqueue(result);
        }
    }

    //发包请求
    public void Request<T>(uint mainCmdID, int subCmdID, T request)
    {
        byte[] data = PackageBuilder.Encode(request);
        //rawData 包括 body data
        Request(mainCmdID, subCmdID, 0, data);
        return;
    }

    //发包请求
    public void Request(uint mainCmdID, int subCmdID, uint msgID, byte[] data)
    {
        NetRequest request = new NetRequest();
        request.mainCmdID = mainCmdID;
        request.subCmdID = subCmdID;
        request.msgID = msgID;
        request.data = data;
        byte[] outData = PackageBuilder.Encode(request);
        //小于0的协议了 还不知道是干什么的
        if (subCmdID < 0)
        {
            if(mClient.status == ClientStatus.Connected)
            {
                mClient.Send(outData);
                return;
            }
            //连接不成功时, 发送包入队
            mDataRequest.Enqueue(outData);
            return;
        }

        // Non-negative requests are never queued. When the client is disconnected, or a request
        // key is pending, the packet is not sent and trafficHandleFunction is called with the
        // current key.
        if (mClient.status == ClientStatus.Connected)
        {
            //全局应用发送时才能成功
            if (string.IsNullOrEmpty(mRequestKey))
            {
                mClient.Send(outData);
            }
            else
            {
                //流量加载页发送需要回调 trafficHandleFunction
                if (trafficHandleFunction != null)
                    trafficHandleFunction(mRequestKey);
            }
        }
        else
        {
            //接连不成功的 流量加载页发送需要回调 trafficHandleFunction
            if (trafficHandleFunction != null)
                trafficHandleFunction(mRequestKey);
        }


        return;
    }

    //收到干包, 收到二进制流的处理
    public void Receive(byte[] data)
    {
        lock (mQueueLock)
        {
            mDataReceive.Enqueue(data);
        }
    }

    //收到消息
    void Message(string message)
    {
        Debug.Log("Server message:" + message);
    }
    #endregion

    #region 数据访问
    /// <summary>
    /// 查询网络连接状态
    /// </summary>
    public ClientStatus NetWorkState()
    {
        return mClient.status;
    }
    #endregion

    //发包堆栈
    Queue<byte[]> mDataRequest = new Queue<byte[]>();
}
