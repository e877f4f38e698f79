/*
 * Sets a renderer's sorting order from an ISpriteRendererOrderCalculator on the same object, in
 * the editor and at runtime. While the renderer is visible it recalculates every frame if
 * update_sorting_order_ is set. Otherwise it recalculates only after the calculator's pIsValid
 * flag has been cleared, and each calculation sets that flag back to true.
 */
namespace Priterix.RenderOrder {
 using UnityEngine;
 using Valrarel.Utilities;
 using System.Text;
 [ExecuteInEditMode]
 public class SpriteRendererOrderUpdaterComponent : MonoBehaviour
 {
  const string kLogName = "SpriteRendererOrderUpdaterComponent";
  Renderer renderer_;
  bool is_visible_;
  ISpriteRendererOrderCalculator order_calculator_;
  [SerializeField] bool update_sorting_order_;

  #region UNITY_CALLBACK
  void OnValidate()
  {
   // Recalculates here only in edit mode; in play mode Start and Update handle it.
   if(!Application.isPlaying)UpdateSpriteRendererOrder();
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
    if (update_sorting_order_) {
     UpdateSpriteRendererOrder();
    } else {
     if (order_calculator_ != null && !order_calculator_.pIsValid)
     {
      UpdateSpriteRendererOrder();
     }
    }
   }
  }
  #endregion

  public void UpdateSpriteRendererOrder_EventHandler(object sender, object parameter)
  {
   UpdateSpriteRendererOrder();
  }

  public void UpdateSpriteRendererOrder()
  {
   // A missing component is logged and looked up again on the next call, since the cached field
   // stays null.
   if (renderer_ == null)
   {
    renderer_ = GetComponent<Renderer>();
    if (renderer_ == null)
    {
     var log_sb = new StringBuilder();
     log_sb.Append("No Renderer component on ");
     log_sb.AppendWithColor(LogUtility.GetGameObjectFullName(gameObject), "orange");
     LogUtility.Log(kLogName, log_sb.ToString(), Valrarel.Utilities.LogTypeEnum.Log, this);
     return;
    }
   }

   if (order_calculator_ == null)
   {
    order_calculator_ = GetComponent<ISpriteRendererOrderCalculator>();

    if (order_calculator_ == null)
    {
     var log_sb = new StringBuilder();
     log_sb.Append("No Order Calcualter component on ");
     log_sb.AppendWithColor(LogUtility.GetGameObjectFullName(gameObject), "orange");
     LogUtility.Log(kLogName, log_sb.ToString(), Valrarel.Utilities.LogTypeEnum.Log, this);
     return;
    }
   }

   UpdateSpriteRendererOrderPrivate();
  }

  private void UpdateSpriteRendererOrderPrivate()
  {
   renderer_.sortingOrder = order_calculator_.Calculate();
   // Marks the order current, so Update skips recalculation until the calculator clears the flag
   // again.
   order_calculator_.pIsValid = true;
  }
 }
}
