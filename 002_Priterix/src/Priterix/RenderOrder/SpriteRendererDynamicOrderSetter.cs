/*
 * Ties a sprite's sorting order to its world Y by passing a base position (a pivot transform or
 * the object itself, plus an offset) to GetRenderOrderBasedOnY. The order is set in the editor
 * through OnValidate, once in Start, and then every frame while the renderer is visible. When
 * update_sorting_order_ is false, the first update disables the component so Update stops running.
 */
namespace Priterix.RenderOrder {
 using UnityEngine;
 using Valrarel.Utilities;

 [RequireComponent(typeof(SpriteRenderer))]
 public class SpriteRendererDynamicOrderSetter : MonoBehaviour
 {
  private Transform transform_;
  private Renderer renderer_;
  private bool is_visible_;
  /// <summary>
  /// False means sort once and then switch the component off.
  /// </summary>
  [SerializeField] private bool update_sorting_order_;

  [SerializeField] private Transform pivot_base_transform_;
  [SerializeField] private Vector2 pivot_offset_;

  public Transform pTransform
  {
   get
   {
    if (transform_ == null)
    {
     transform_ = transform;
    }

    return transform_;
   }
  }

  public bool pUpdateSortingOrder
  {
   get { return update_sorting_order_; }
   set { update_sorting_order_ = value; }
  }

  public Transform pPivotBaseTransform
  {
   get { return pivot_base_transform_; }
   set { pivot_base_transform_ = value; }
  }

  public Vector2 pPivotOffset
  {
   get { return pivot_offset_; }
   set { pivot_offset_ = value; }
  }

  #region UNITY_CALLBACK
  void OnValidate()
  {
   SpriteRenderer sprite_renderer = GetComponent<SpriteRenderer>();
   sprite_renderer.sortingOrder = CalculateRenderOrder();
  }

  void Start()
  {
   UpdateSpriteRendererOrder();
  }

  void OnBecameVisible()
  {
    is_visible_ = true;
  }

  void OnBecameInvisible()
  {
    is_visible_ = false;
  }

  void Update() {
    if (is_visible_) {
     UpdateSpriteRendererOrderPrivate();
    }
  }

  void OnDrawGizmos()
  {
   Vector3 position = GetBasePosition();
   // The red marker appears only when a pivot or offset moves the base away from the object's own
   // position.
   if (position != transform.position)
   {
    Color c = Gizmos.color;
    Gizmos.color = Color.red;
    Gizmos.DrawCube(position, Vector3.one * 0.05f);
    Gizmos.color = c;
   }
  }
  #endregion

  public void UpdateSpriteRendererOrder_EventHandler(object sender, object parameter)
  {
   UpdateSpriteRendererOrder();
  }

  public void UpdateSpriteRendererOrder()
  {
   if (renderer_ == null)
   {
    renderer_ = GetComponent<Renderer>();
   }

   UpdateSpriteRendererOrderPrivate();
  }

  public Vector3 GetBasePosition()
  {
   Transform base_transform;
   if (pivot_base_transform_ == null)
   {
    // Both branches give this object's transform; pTransform caches it only while playing.
    base_transform = Application.isPlaying ? pTransform : transform;
   }
   else
   {
    base_transform = pivot_base_transform_;
   }

   return base_transform.position + (Vector3)pivot_offset_;
  }

  void UpdateSpriteRendererOrderPrivate()
  {
   renderer_.sortingOrder = CalculateRenderOrder();
   // Turns Update off unless continuous sorting is wanted; setting pUpdateSortingOrder later does
   // not re-enable the component by itself.
   enabled = update_sorting_order_;
  }

  int CalculateRenderOrder()
  {
   return RenderOrderEnumExtensions.GetRenderOrderBasedOnY(RenderOrderEnum.DEFAULT_Object3D, gameObject, GetBasePosition());
  }
 }
}
