/*
 * Pooled floating text: the pool's created and acquired hooks cache components and parent it under
 * the world-space canvas, Show sets text, color, scale and position, and Update releases it to the
 * pool once its duration has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Pool;

namespace Priterix.UI{
public class NotificationText : MonoBehaviour{
    private GameObject game_object_;
    public Transform pTransform{ get { return transform_; } }
    private Transform transform_;

    private Text text_;
    
    private float start_time_;
    private float duration_;

    private Vector3 original_size_;

    private void CreatingInitialize(){
        game_object_ = gameObject;
        transform_ = GetComponent<Transform>();
        text_ = GetComponent<Text>();
        // Base scale is kept so each Show scales from it: factor 2 on scale 1 gives 2, and a later
        // factor 1 gives 1 again, not 2.
        original_size_ = text_.transform.localScale;
    }

    private void AcquiringInitialize(){
        WorldSpaceCanvas.sSingleton.AddUIChild(transform);
    }

    public void OnAcquired_EventHandler(object sender, object parameter){
        AcquiringInitialize();
    }

    public void OnCreated_EventHandler(object sender, object parameter){
        CreatingInitialize();
    }

    public void Show(string text, Vector3 position, Color color, float duration, float size_factor){
        text_.text = text;
        text_.color = color;
        text_.transform.localScale = original_size_ * size_factor;
        transform_.position = position;
        duration_ = duration;
        start_time_ = Time.pGame.pTime;
        // Re-enables Update, which disabled the component when it expired.
        this.enabled = true;
    }

    private void Update(){
        if(Time.pGame.pTime - start_time_ >= duration_){
            this.enabled = false;
            ObjectPool.sSingleton.ReleaseInstance(game_object_);
        }
    }
}
}
