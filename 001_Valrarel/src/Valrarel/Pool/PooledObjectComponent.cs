/*
 * Drives the lifecycle of a pooled GameObject. The pool calls Created once with the entry's handle
 * id, Acquired when handing the object out and GoToPool on release, and each step raises its
 * serialized event. After each acquisition the component stays enabled for one Update to raise the
 * first-update event, then disables itself. Objects that start in a scene without a pool get id -1
 * from Start, which makes ObjectPool destroy them instead of pooling them on release.
 */
namespace Valrarel.Pool
{
    using Valrarel.Events;
    using System.Collections.Generic;
    using UnityEngine;

    public class PooledObjectComponent : MonoBehaviour
    {        
        //constructor
        public PooledObjectComponent()
        {
            this.pLogs = new List<string>();
        }

        //private
        private const string kLogOwnerName = "this";
        private const string kOnCreatedLog = "OnCreated";
        private const string kOnAcquiredLog = "OnAcquried";
        private const string kOnFirstUpdateLog = "OnFirstUpdate";
        private const string kOnReleasingLog = "OnReleasing";

        //events
        public event PooledObjectEventDelegate OnNextReleasing;

        //properties
        public Valrarel.Events.ValrarelEvent pOnCreated
        {
            get
            {
                return on_created_;
            }
        }

        private void RaiseOnCreated()
        {
            this.on_created_.InvokeEvent(this, new object[] { this });
            this.AddLog(PooledObjectComponent.kLogOwnerName, kOnCreatedLog);
    
        }

        private void RaiseOnAcquired()
        {
            this.on_acquired_.InvokeEvent(this, new object[] { this });
			this.AddLog(PooledObjectComponent.kLogOwnerName, kOnAcquiredLog);
        }

        public Valrarel.Events.ValrarelEvent pOnFirstUpdate
        {
            get
            {
                return this.on_first_update_;
            }
        }

        private void RaiseOnFirstUpdate()
        {
            this.on_first_update_.InvokeEvent(this, new object[] { this });
            this.AddLog(PooledObjectComponent.kLogOwnerName, kOnFirstUpdateLog);
        }

        public Valrarel.Events.ValrarelEvent pOnReleasing
        {
            get
            {
                return this.on_releasing_;
            }
        }

        private void RaiseOnReleasing()
        {
            this.on_releasing_.InvokeEvent(this, new object[] { this });

            if (this.OnNextReleasing != null)
            {
                // Subscribers are called once and then dropped, so they must subscribe again to
                // hear a later release.
                this.OnNextReleasing(this);
                this.OnNextReleasing = null;
            }

            this.AddLog(PooledObjectComponent.kLogOwnerName, kOnReleasingLog);
        }

        public int pHandleInstanceID
        {
            get;
            private set;
        }

        public List<string> pLogs
        {
            get;
            private set;
        }

        //public
        public void DeatachFromParent()
        {
            gameObject.transform.SetParent(null);
        }

        public void Acquired()
        {
            // A second call while the object is already acquired does nothing, so Start and the
            // pool can both call this.
            if (!this.is_acquired_)
            {
                // Re-enabling the component and clearing the flag lets Update raise the
                // first-update event again for this acquisition.
                this.enabled = true;
                this.is_on_first_update_revoked_ = false;
                this.RaiseOnAcquired();
                this.is_acquired_ = true;
            }
        }

        public void GoToPool()
        {
            this.is_acquired_ = false;
            this.RaiseOnReleasing();
        }

        public void Created(int handle_instance_id)
        {
            // Only the first call counts, so an id stamped by the pool survives the -1 passed from
            // Start.
            if (!this.is_created_)
            {
                DontDestroyOnLoad(base.gameObject);
                this.pHandleInstanceID = handle_instance_id;

                this.RaiseOnCreated();

                this.is_created_ = true;
            }
        }
        //private
        [ValrarelEvent(typeof(PooledObjectComponent), "sender")]
        [SerializeField]
        private ValrarelEvent on_created_;

        [ValrarelEvent(typeof(PooledObjectComponent), "sender")]
        [SerializeField]
        private ValrarelEvent on_acquired_;

        [ValrarelEvent(typeof(PooledObjectComponent), "sender")]
        [SerializeField]
        [Tooltip("just once after raising from pool.then it disables the component")]
        private ValrarelEvent on_first_update_;

        [ValrarelEvent(typeof(PooledObjectComponent), "sender")]
        [SerializeField]
        private ValrarelEvent on_releasing_;

        private bool is_created_;
        private bool is_on_first_update_revoked_;
        private bool is_acquired_;

        private void Created()
        {
            this.Created(-1);
        }

        private void Start()
        {
            // Covers objects no pool created: they get id -1 and are marked acquired.
            this.Created();
            this.Acquired();
        }

        private void Update()
        {
            if (!this.is_on_first_update_revoked_)
            {
                this.RaiseOnFirstUpdate();
                this.is_on_first_update_revoked_ = true;
                // Disabling stops further Update calls until the next Acquired.
                this.enabled = false;
            }
        }

		/// <summary>
		/// Parameterless release entry point that separates pooled descendants first.
		/// </summary>
		public void Realease_Separate_Event()
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject, true);
		}

		public void Realease_DontSeparate_Event()
		{
			ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
		}

        public void AddLog(string owner_name, string log_text)
        {
            // Logs build up only in the editor.
            if (Application.isEditor)
            {
                this.pLogs.Add(owner_name + ":" + log_text);
            }
        }
    }
}
