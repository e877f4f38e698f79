/*
 * Gives a sprite a fixed sorting order from a RenderOrderEnum base, a step of 100 per additive
 * value (0–29) and, when asked, a random 0–99 jitter.
 */
namespace Priterix.RenderOrder
{
 using UnityEngine;

 [RequireComponent(typeof(SpriteRenderer))]
 public class SpriteRendererStaticOrderSetter : MonoBehaviour
 {
  [HideInInspector, SerializeField]
  private RenderOrderEnum sprite_order_enum_;
  [SerializeField, Range(0f, 29f)]
  private int additive_value_;

  public RenderOrderEnum pSpriteOrderEnum
  {
   get { return sprite_order_enum_; }
   set{
    sprite_order_enum_ = value;
    GetComponent<SpriteRenderer>().sortingOrder = GetRenderOrder(false);
   }
  }

  void OnValidate()
  {
   SpriteRenderer sprite_renderer = GetComponent<SpriteRenderer>();
   sprite_renderer.sortingOrder = GetRenderOrder(false);
  }

  public void UpdateRandomRenderOrder()
  {
   GetComponent<SpriteRenderer>().sortingOrder = GetRenderOrder(true);
  }

  public void UpdateRandomRenderOrder_EventHandler(object sender, object parameter)
  {
   UpdateRandomRenderOrder();
  }

  int GetRenderOrder(bool random)
  {
   // Example: base 1000, additive 3 and a random roll of 42 give 1342; the integer Random.Range
   // excludes 100.
   return RenderOrderEnumExtensions.GetSpriteOrderInt(sprite_order_enum_, gameObject) + additive_value_ * 100 + (random ? Random.Range(0, 100) : 0);
  }
 }
}
