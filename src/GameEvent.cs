/*
 * Tracks one game event's server start time and, once loaded, its prop cost, attempt limit and
 * timing from the config tables. The first TimeCost call with a real time looks up the config and
 * caches its time and count tables. Every later call recomputes startTime, timeCost and
 * refreshTime from those cached tables. CompareTo lets lists of events be sorted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameEvent : IComparable
{
      public int eventID;
      public int keyID;
      public int startTicker;
      public DateTime startTime;
      public int timeCost;            // 事件耗时
      public int refreshTime;         // 刷新时间

      public List<PropData> propCost; // 消耗道具
      public int maxAmount;           // 上限次数
      public int currentAmount;       // 已完成次数
      public int rewardAmount;        // 可奖励次数

      public int connectID;

      public bool inited = false;     // 初始化剩余事件时间使用
      public bool startFlag = false;
      public bool finishFlag = false; // 是否已完成
      public bool requestFlag = false;// 是否已向服务器上报

      public EventConfig config;
      EventTimeConfig timeConfig;        // 时间配置表, null 则消耗时间为0
      EventCountConfig countConfig;      // 次数配置表, null 则无限次数, 则不会包含相关信息
      EventTimeConfig timeConfig2;       // 次数刷新时间配置表, null 则不刷新

      public GameEvent()
      {

      }

      /// <summary>
      /// Sets only the IDs and zero times; config, propCost and the cached tables stay unset until
      /// TimeCost runs with a time other than -1.
      /// </summary>
      public GameEvent(int ID, int key = 0)
      {
            eventID = ID;
            keyID = key;
            startTicker = 0;
            timeCost = 0;
      }

      /// <summary>
      /// Unfinished events come before finished ones, then ascending event ID; equal IDs return 0.
      /// </summary>
      public int CompareTo(object obj)
      {
            // Expects obj to be a GameEvent: the cast uses as, so any other type leaves e null
            // before its finishFlag is read.
            GameEvent e = obj as GameEvent;
            if (finishFlag != e.finishFlag)
            {
                  if (finishFlag == false)
                        return -1;

                  return 1;
            }

            if (this.eventID < e.eventID)
                  return -1;
            else if (this.eventID > e.eventID)
                  return 1;
            else
                  return 0;
      }

      /// <summary>
      /// 服务器设置时间后, 要调用此方法
      /// </summary>
      /// <param name="time">-1表示未开始</param>
      public void TimeCost(int time)
      {
            // Returns before any config loading, so inited stays false and the tables are loaded
            // on the first call that brings a real time.
            if (time == -1)
            {
                  startTicker = 0;
                  return;
            }

            // 直接设置服务器时间
            startTicker = time;

            // Loading runs once per event; inited is set before the config check, so a missing
            // config is not looked up again and config stays null, which stops the timing code
            // further down.
            if (inited == false)
            {
                  inited = true;

                  // keyID 0 means the event uses its own eventID as the config key.
                  config = Game.Data.GetEventConfig(keyID == 0 ? eventID : keyID);
                  if (config == null)
                  {
                        Debug.LogError("找不到事件： " + (keyID == 0 ? eventID : keyID));
                        return;
                  }

                  connectID = config.connectID;

                  // One PropData is built per entry of the config's propCost dictionary, with the
                  // key as prop ID and the value as amount.
                  propCost = new List<PropData>();
                  foreach (int p in config.propCost.Keys)
                  {
                        PropData t = new PropData();
                        t.propID = p;
                        t.propAmount = config.propCost[p];
                        propCost.Add(t);
                  }

                  if (config.timeConfigID != 0)
                  {
                        timeConfig = Game.Data.GetEventTimeConfig(config.timeConfigID);
                  }

                  if (config.countConfigID != 0)
                  {
                        countConfig = Game.Data.GetEventCountConfig(config.countConfigID);

                        // A nonzero limitAmount wins; otherwise freeAmount is the cap. For example
                        // limitAmount 0 and freeAmount 3 give maxAmount 3.
                        if (countConfig.limitAmount != 0)
                              maxAmount = countConfig.limitAmount;
                        else
                              maxAmount = countConfig.freeAmount;

                        if (countConfig.timeConfigID != 0)
                        {
                              timeConfig2 = Game.Data.GetEventTimeConfig(countConfig.timeConfigID);
                        }
                  }
            }

            startTime = Tools.GetTime(startTicker.ToString());
            Debug.Log("事件: " + eventID + (startTicker == 0 ? " 未开始" : ", 开始时间: " + startTime));

            if (config == null)
                  return;

            // 时间消耗
            if (config.timeConfigID != 0 && startTicker != 0)
            {
                  // timeCost is the gap from the start to the next reset of timeConfig, in
                  // startTicker's units. For example a start of 1000 and a next reset of 4600 give
                  // timeCost 3600.
                  int time11 = Tools.NextResetTime(timeConfig, startTicker);
                  timeCost = time11 - startTicker;
                  Debug.Log("耗时: " + timeCost + " 完成时间: " + Tools.GetTime(time11.ToString()));
            }

            // 次数消耗时间
            if (config.countConfigID != 0)
            {
                  if (countConfig.timeConfigID != 0)
                  {
                        // Counted from the current time rather than from startTicker, so
                        // refreshTime is the next refresh after now.
                        refreshTime = Tools.NextResetTime(timeConfig2, Tools.GetIntTime(Tools.Now()));
                        Debug.Log("下次刷新时间: " + Tools.GetTime(refreshTime.ToString()));
                        Debug.Log("上限次数: " + maxAmount);
                  }
            }
      }
}
