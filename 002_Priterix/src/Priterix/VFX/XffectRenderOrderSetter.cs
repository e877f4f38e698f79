/*
 * Sets the Xffect component's sorting order: OnValidate applies a fixed order whenever Inspector
 * values change, and Update recomputes it every frame from m_transform's position so depth follows
 * movement.
 */
using UnityEngine;

namespace Priterix.VFX
{
    public class XffectRenderOrderSetter : MonoBehaviour
    {
        [SerializeField]
        private Transform m_transform;

        [SerializeField]
        private Xft.XffectComponent m_xffectComponent;

        [SerializeField]
        private RenderOrderEnum m_renderOrderEnum;
        public RenderOrderEnum pRenderOrderEnum
        {
            get
            {
                return m_renderOrderEnum;
            }
            set
            {
                m_renderOrderEnum = value;
            }
        }

        void OnValidate()
        {
            // This looks up the component on this GameObject rather than using m_xffectComponent,
            // so it only affects an Xffect on the same object.
            GetComponent<Xft.XffectComponent>().SortingOrder = m_renderOrderEnum.GetSpriteOrderInt(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            m_xffectComponent.SortingOrder = m_renderOrderEnum.GetRenderOrderBasedOnY(gameObject, m_transform.position);
        }
    }
}
