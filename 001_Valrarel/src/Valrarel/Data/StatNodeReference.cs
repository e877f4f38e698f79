/*
 * Resolves one float from one of four sources chosen by node_mode_: a fixed table cell, a table
 * cell whose row comes from another stat, another stat's value, or a constant. GetValue checks
 * pIsSet for the current mode and throws if it fails; otherwise it reads the source and stores the
 * result in last_value_. An invalidation from a subscribed table or stat marks that stored value
 * stale and is passed on to this node's own listeners, so invalidations chain from tables through
 * stats. Changing a key or source through a property while playing does the same. For the chaining
 * to work, InitializeInvalidateCallBacks must run after the sources are assigned, and
 * RemoveInvalidateCallbacks must run before they are replaced. The static Create methods and the
 * Set methods configure one mode each, and Set copies another node's configuration.
 */
using System;
using UnityEngine;

namespace Valrarel.Data
{
    [System.Serializable]
    public class StatNodeReference : IStat
    {
        /// <summary>
        /// Selects which fields GetValue and pIsSet read; fields that belong to other modes keep
        /// their values but are ignored.
        /// </summary>
        [SerializeField]
        private NodeMode node_mode_;
        public NodeMode pNodeMode
        {
            get
            {
                return node_mode_;
            }
        }

        /// <summary>
        /// Starts in Cell mode with both keys at -1, so pIsSet stays false until a table and
        /// non-negative keys are supplied.
        /// </summary>
        public StatNodeReference()
        {
            node_mode_ = NodeMode.Cell;
            node_row_key_ = -1;
            node_column_key_ = -1;
        }

        [SerializeField]
        private CSVAsset table_;//Used for cell mode and indexed mode.
        /// <summary>
        /// Checks only the fields the current mode reads. Cell needs the table and both keys at
        /// least zero. Indexed needs the table, the row address stat and a column key at least
        /// zero. Recursive needs the stat, and Const always counts as set. For example, a new node
        /// given only a table still has row key -1, so Cell mode reports false.
        /// </summary>
        public bool pIsSet
        {
            get
            {
                switch(node_mode_)
                {
                    case NodeMode.Cell:
                        return table_ != null && node_row_key_ >= 0 && node_column_key_ >= 0;
                    case NodeMode.Indexed:
                        return table_ != null && node_row_address_stat_ != null && node_column_key_ >= 0;
                    case NodeMode.Recursive:
                        return stat_ != null;
                    case NodeMode.Const:
                        return true;
                    default:
                        // A mode outside the four handled cases throws here, and GetValue throws
                        // for it too.
                        throw new NotImplementedException();
                }
            }
        }
        public CSVAsset pTable
        {
            get
            {
                return table_;
            }
        }

        [SerializeField]
        private int node_column_key_;
        /// <summary>
        /// Get and set node column key. Column key should be >= 0.
        /// </summary>
        public int pNodeColumnKey
        {
            get
            {
                return node_column_key_;
            }
            set
            {
                node_column_key_ = value;

                // Invalidation is raised only while playing, because outside play mode GetValue
                // reads the source again on every call and has nothing to refresh.
                if (Application.isPlaying)
                {
                    RaiseOnStatValueInvalidate();
                }
            }
        }

        /// <summary>
        /// Not read by GetValue or pIsSet, but its setter still raises invalidation while playing.
        /// </summary>
        [SerializeField]
        private string node_address_;
        /// <summary>
        /// Get and set node address (Eg, 'A1', 'CD5').
        /// </summary>
        public string pNodeAddress
        {
            get
            {
                return node_address_;
            }
            set
            {
                node_address_ = value;

                if (Application.isPlaying)
                {
                    RaiseOnStatValueInvalidate();
                }
            }
        }

        [SerializeField]
        private int node_row_key_;
        /// <summary>
        /// Get and set node row key. Row key should be >= 0.
        /// </summary>
        public int pNodeRowKey
        {
            get
            {
                return node_row_key_;
            }
            set
            {
                node_row_key_ = value;

                if (Application.isPlaying)
                {
                    RaiseOnStatValueInvalidate();
                }
            }
        }

        [SerializeField]
        private string node_column_address_;
        /// <summary>
        /// Get and set node column address (Eg, 'A', 'BC'). This parameter has no effect on value.
        /// </summary>
        public string pNodeColumnAddress
        {
            get
            {
                return node_column_address_;
            }
            set
            {
                node_column_address_ = value;

                if (Application.isPlaying)
                {
                    RaiseOnStatValueInvalidate();
                }
            }
        }

        [SerializeField]
        private StatAssetBase node_row_address_stat_;
        /// <summary>
        /// Stat that determine node row address (Eg, 'B5', 'C2'). Result address should be able to convert into a valid node row key.
        /// </summary>
        public StatAssetBase pNodeRowAddressStat
        {
            get
            {
                return node_row_address_stat_;
            }
            set
            {
                node_row_address_stat_ = value;

                if (Application.isPlaying)
                {
                    RaiseOnStatValueInvalidate();
                }
            }
        }

        /// <summary>
        /// Added to the row address stat's value before the row is looked up in Indexed mode.
        /// </summary>
        [SerializeField]
        private int node_row_address_offset_;

        /// <summary>
        /// Turns the row address stat's value into a table row key. The value is truncated to an
        /// int, the offset is added, and the result is prefixed with "B" and passed to the table;
        /// only the row key is returned. For example, a stat value of 4.7 with offset 2 gives 4 + 2
        /// = 6 and the address "B6".
        /// </summary>
        public int pNodeRowKeyFromAddress
        {
            get
            {
                int row_key;
                int column_key;
                int row_address = (int)pNodeRowAddressStat.GetValue() + node_row_address_offset_;
                // The column key found for the address is discarded, because GetValue takes the
                // column from node_column_key_.
                table_.TryGetNodeKey("B" + row_address.ToString(), out row_key, out column_key);

                return row_key;
            }
        }

        /// <summary>
        /// Source stat for Recursive mode; GetValue returns its value directly.
        /// </summary>
        [SerializeField]
        private StatAssetBase stat_;
        /// <summary>
        /// Listeners of this node, added through RegisterOnInvalidateCallback and fired by
        /// RaiseOnStatValueInvalidate.
        /// </summary>
        private event StatDelegate OnStatValueInvalidate;

        //Const mode parameters
        [SerializeField]
        private float const_value_;
        /// <summary>
        /// Value returned in Const mode; setting it raises no invalidation.
        /// </summary>
        public float pConstValue
        {
            get
            {
                return const_value_;
            }
            set
            {
                const_value_ = value;
            }
        }

        //Cache
        private float last_value_;
        /// <summary>
        /// Set true after GetValue computes last_value_, and set false whenever this node is
        /// invalidated or its callbacks are initialized.
        /// </summary>
        private bool is_last_value_valid_;
        public bool pIsLastValueValid
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Subscribes this node to every non-null source, whatever the mode, so an upstream change
        /// invalidates it. Each call adds another subscription, so calling it twice makes every
        /// upstream change raise this node's event twice.
        /// </summary>
        public void InitializeInvalidateCallBacks()
        {
            if (stat_ != null)
            {
                stat_.OnStatValueInvalidate += Stat__OnStatValueInvalidate;
            }
            if (node_row_address_stat_ != null)
            {
                node_row_address_stat_.OnStatValueInvalidate += Stat__OnStatValueInvalidate;
            }
            if (table_ != null)
            {
                table_.OnTableInvalidate += Table__OnTableInvalidate;
            }
            is_last_value_valid_ = false;
        }
        /// <summary>
        /// Unsubscribes only from the sources currently held in the fields. A source replaced after
        /// InitializeInvalidateCallBacks keeps its subscription, so call this before swapping
        /// sources.
        /// </summary>
        public void RemoveInvalidateCallbacks()
        {
            if (stat_ != null)
            {
                stat_.OnStatValueInvalidate -= Stat__OnStatValueInvalidate;
            }
            if (node_row_address_stat_ != null)
            {
                node_row_address_stat_.OnStatValueInvalidate -= Stat__OnStatValueInvalidate;
            }
            if (table_ != null)
            {
                table_.OnTableInvalidate -= Table__OnTableInvalidate;
            }
        }
        /// <summary>
        /// Outside play mode the value is always read again from the source. An unset node throws
        /// instead of returning a value. Indexed mode takes the column from node_column_key_ and
        /// the row from pNodeRowKeyFromAddress, and Recursive mode asks the referenced stat, which
        /// may in turn resolve its own sources.
        /// </summary>
        public float GetValue()
        {
            if (!Application.isPlaying || !pIsLastValueValid)
            {
                if (pIsSet)
                {
                    switch (node_mode_)
                    {
                        case NodeMode.Cell:
                            // GetItemByKey takes the column key first, then the row key.
                            last_value_ = table_.GetItemByKey(node_column_key_, node_row_key_);
                            break;
                        case NodeMode.Indexed:
                            last_value_ = table_.GetItemByKey(node_column_key_, pNodeRowKeyFromAddress);
                            break;
                        case NodeMode.Recursive:
                            last_value_ = stat_.GetValue();
                            break;
                        case NodeMode.Const:
                            last_value_ = const_value_;
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    is_last_value_valid_ = true;
                }
                else
                {
                    throw new Exception("Node is not set!");
                }
            }

            return last_value_;
        }
        /// <summary>
        /// Marks last_value_ stale, then notifies listeners with this node as the argument; the
        /// null check skips the call when nobody is subscribed.
        /// </summary>
        private void RaiseOnStatValueInvalidate()
        {
            is_last_value_valid_ = false;

            if (OnStatValueInvalidate != null)
            {
                OnStatValueInvalidate(this);
            }
        }

        /// <summary>
        /// When call_now is true, the new listener is invoked at once with this node, so it can
        /// read the current value without waiting for a change.
        /// </summary>
        public void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method, bool call_now)
        {
            OnStatValueInvalidate += on_invalidate_method;
            if (call_now)
            {
                on_invalidate_method.Invoke(this);
            }
        }
        public void UnregisterOnInvalidateCallBack(StatDelegate on_invalidate_method)
        {
            OnStatValueInvalidate -= on_invalidate_method;
        }

        /// <summary>
        /// Table and stat invalidations both end in RaiseOnStatValueInvalidate, so a change
        /// anywhere upstream reaches this node's listeners.
        /// </summary>
        private void Table__OnTableInvalidate(CSVAsset csv_asset)
        {
            RaiseOnStatValueInvalidate();
        }

        private void Stat__OnStatValueInvalidate(IStat stat)
        {
            RaiseOnStatValueInvalidate();
        }

        /// <summary>
        /// Each factory builds a default node and applies one Set method, so fields the chosen mode
        /// does not use keep the constructor defaults.
        /// </summary>
        public static StatNodeReference CreateConstMode(float const_value)
        {
            StatNodeReference stat_node = new StatNodeReference();
            stat_node.SetConstMode(const_value);

            return stat_node;
        }

        public static StatNodeReference CreateCellMode(CSVAsset asset, int column_key, int row_key)
        {
            StatNodeReference stat_node = new StatNodeReference();
            stat_node.SetCellMode(asset, column_key, row_key);

            return stat_node;
        }
        public static StatNodeReference CreateRecursiveMode(StatAssetBase stat)
        {
            StatNodeReference stat_node = new StatNodeReference();
            stat_node.SetRecursiveMode(stat);

            return stat_node;
        }
        public static StatNodeReference CreateIndexedMode(CSVAsset csv, int column_key, StatAssetBase row_address_stat, int row_address_offset)
        {
            StatNodeReference stat_node = new StatNodeReference();
            stat_node.SetIndexedMode(csv, column_key, row_address_stat, row_address_offset);

            return stat_node;
        }

        /// <summary>
        /// The Set methods switch the mode and overwrite only that mode's fields, leaving the rest
        /// as they were; they neither raise invalidation nor change subscriptions. For example,
        /// after SetConstMode on a Cell node, table_ and both keys still hold their Cell values.
        /// </summary>
        public void SetConstMode(float const_value)
        {
            node_mode_ = NodeMode.Const;
            const_value_ = const_value;
        }
        public void SetCellMode(CSVAsset csv, int column_key, int row_key)
        {
            node_mode_ = NodeMode.Cell;
            table_ = csv;
            node_row_key_ = row_key;
            node_column_key_ = column_key;
        }
        public void SetRecursiveMode(StatAssetBase stat)
        {
            node_mode_ = NodeMode.Recursive;
            stat_ = stat;
        }
        /// <summary>
        /// Leaves node_row_key_ untouched, because Indexed mode computes its row from the row
        /// address stat.
        /// </summary>
        public void SetIndexedMode(CSVAsset csv, int column_key, StatAssetBase row_address_stat, int row_address_offset)
        {
            node_mode_ = NodeMode.Indexed;
            table_ = csv;
            node_column_key_ = column_key;
            node_row_address_stat_ = row_address_stat;
            node_row_address_offset_ = row_address_offset;
        }

        /// <summary>
        /// Copies the source's mode through the matching Set method, so the table and stat
        /// references are shared rather than duplicated, and fields outside that mode keep this
        /// node's values. A mode outside the four cases leaves this node unchanged, and a null
        /// source throws NullReferenceException.
        /// </summary>
        public void Set(StatNodeReference source)
        {
            switch (source.node_mode_)
            {
                case NodeMode.Cell:
                    SetCellMode(source.table_, source.node_column_key_, source.node_row_key_);
                    break;
                case NodeMode.Const:
                    SetConstMode(source.const_value_);
                    break;
                case NodeMode.Recursive:
                    SetRecursiveMode(source.stat_);
                    break;
                case NodeMode.Indexed:
                    SetIndexedMode(source.table_, source.node_column_key_, source.node_row_address_stat_, source.node_row_address_offset_);
                    break;
            }
        }
    }
}
