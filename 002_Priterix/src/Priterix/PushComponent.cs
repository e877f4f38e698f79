/*
 * Turns push effects into a decaying knockback. When a push starts and its pushback power beats
 * the PushbackResist stat, the component stores a normalized direction and a speed and enables
 * itself. Update then feeds that velocity to the MovementComponent each frame while subtracting
 * m_stopAcceleration times delta time. It disables itself when the speed reaches zero or when
 * pushes are turned off through pIsPushEnabled. InitializeOnCreated must run first: it registers
 * for Push effects, caches the movement component and resist stat, starts the component disabled
 * and turns pushes on.
 */
using UnityEngine;
using Priterix.Effect;
using System.Collections.Generic;
using Priterix.Stat;
using Valrarel.Data;

namespace Priterix
{
    public class PushComponent : MonoBehaviour, IEffectHandler
    {
        #region Variables
        //pushed
        [SerializeField] private float m_stopAcceleration;
        private MovementComponent m_movementComponent;
        private IStat m_pushbackResistStat;
        [SerializeField] private TimeType time_type_ = TimeType.Game;

        private Vector2 m_direction;
        private float m_speed;

        [SerializeField]
        private bool is_push_enabled_ = false;
        #endregion Variables

        #region Properties
        public bool pIsPushEnabled
        {
            get
            {
                return is_push_enabled_;
            }
            set
            {
                is_push_enabled_ = value;
            }
        }
        #endregion Properties

        #region Event Handlers

        public void InitializeOnCreated(EffectReceiver effect_receiver, MovementComponent movementComponent, StatComponent stats_component)
        {
            List<EffectReceiver> effect_receivers = new List<EffectReceiver>();
            effect_receivers.Add(effect_receiver);

            InitializeOnCreated(effect_receivers, movementComponent, stats_component);
        }


        public void InitializeOnCreated(List<EffectReceiver> effect_receivers, MovementComponent movementComponent, StatComponent stats_component)
        {
            // Starting disabled keeps Update idle until a qualifying push arrives.
            this.enabled = false;
            is_push_enabled_ = true;
            for (int i = 0; i < effect_receivers.Count; i++)
            {
                effect_receivers[i].RegisterEffectHandler(EffectEnum.Push, this);
            }

            m_movementComponent = movementComponent;
            m_pushbackResistStat = stats_component.FindStat(StatEnum.PushbackResist);
        }

        public void HandleEffectStart(IEffect effect)
        {
            // Power must be strictly greater than resist; equal values do nothing.
            if (is_push_enabled_ && (effect as PushEffect).GetPushbackPower() > m_pushbackResistStat.GetValue())
            {
                m_direction = (effect as PushEffect).GetDirection().normalized;
                m_speed = (effect as PushEffect).GetSpeed();

                // A negative speed flips the direction and keeps the magnitude, so the motion goes
                // opposite to the given direction; e.g. direction (1,0) with speed -5 becomes
                // (-1,0) at 5.
                if (m_speed < 0)
                {
                    m_direction *= -1;
                    m_speed *= -1;
                }

                // A new push overwrites the direction and speed of any push still in progress
                // rather than adding to it.
                this.enabled = true;
            }
        }

        public void HandleEffectUpdate(IEffect effect)
        {
        }

        public void HandleEffectEnd(IEffect effect)
        {
        }

        public void EffectCanceled(IEffect effect)
        {
        }

        #endregion Event Handlers

        #region Monobehaviour Methods

        void Update()
        {
            if (!is_push_enabled_)
            {
                this.enabled = false;
            }
            else
            {
                // Speed is reduced before moving, so even the first frame uses the decayed value.
                m_speed -= m_stopAcceleration * Time.GetTimeData(time_type_).pDeltaTime;
                if (m_speed > 0)
                {
                    m_movementComponent.AddSpeed(m_speed * m_direction, false);
                }
                else
                {
                    // Once speed drops to zero or below, the component switches off until the next
                    // qualifying push enables it.
                    this.enabled = false;
                }
            }
        }
        #endregion Monobehaviour Methods
    }
}
