/*
 * Serializable snapshot of a traced generation step: the tile container proxy collection paired
 * with the last event applied. These snapshots are the records that LevelTraceLogReader reads back
 * one by one.
 */
using Valrarel;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [Serializable]
    public class LevelTraceState
    {
        public LevelTraceState(TileContainersProxyCollection proxy_collection, LevelTraceEvent last_event)
        {
            pProxyCollection = proxy_collection;
            pLastDoneEvent = last_event;
        }
        /// <summary>
        /// Leaves both properties null.
        /// </summary>
        public LevelTraceState()
        {

        }

        public TileContainersProxyCollection pProxyCollection { get; private set; }
        public LevelTraceEvent pLastDoneEvent { get; private set; }
    }
}
