/*
 * Draws editor gizmo outlines for chosen 2D colliders in one color, with a toggle for each
 * collider type. Polygon and edge outlines are built from the collider's local points shifted by
 * the transform position. Circles use the bounds center and radius, and boxes go through
 * GizmosUtility.DrawRectangle. In the editor, Start replaces the circle and box arrays with every
 * such collider in the scene, while the polygon and edge arrays stay as assigned.
 */
using UnityEngine;
using Valrarel.Utilities;

[ExecuteInEditMode]
public class ColliderGizmoDrawerComponent : MonoBehaviour
{
    [SerializeField]
    private bool show_circle_;

    [SerializeField]
    private CircleCollider2D[] circle_collider_;

    [SerializeField]
    private bool show_box_;

    [SerializeField]
    private BoxCollider2D[] box_collider_;


    [SerializeField]
    private bool show_polygon_;

    [SerializeField]
    private PolygonCollider2D[] polygon_collider_;

    [SerializeField]
    private bool show_edge_;

    [SerializeField]
    private EdgeCollider2D[] edge_collider_;

    [SerializeField]
    private Color color_ = Color.white;
    
    void OnDrawGizmos()
    {
        if(show_polygon_ && polygon_collider_ != null)
        {
            for(int i = 0; i <polygon_collider_.Length; i++)
            {
                // Points are shifted by position only, so the rotation and scale of the collider's
                // transform do not show in the outline.
                Vector2[] poins = polygon_collider_[i].points;
                for (int j = 0; j < poins.Length - 1; j++)
                {
                    GizmosUtility.DrawLine((Vector3)poins[j] + polygon_collider_[i].transform.position, (Vector3)poins[j + 1] + polygon_collider_[i].transform.position, color_);
                }

                // Closes the polygon by joining the last point back to the first. Edge outlines
                // below are left open.
                GizmosUtility.DrawLine((Vector3)poins[poins.Length - 1] + polygon_collider_[i].transform.position, (Vector3)poins[0] + polygon_collider_[i].transform.position, color_);
            }
        }

        if(show_circle_ && circle_collider_ != null)
        {
            for(int i =0; i< circle_collider_.Length; i++)
            {
                Gizmos.color = color_;
                Gizmos.DrawWireSphere(circle_collider_[i].bounds.center, circle_collider_[i].radius);
            }
        }

        if(show_box_ && box_collider_ != null)
        {
            for(int i=0; i< box_collider_.Length; i++)
            {

                GizmosUtility.DrawRectangle(box_collider_[i].bounds.center, box_collider_[i].size.x, box_collider_[i].size.y, color_);
            }
        }

        if(show_edge_ && edge_collider_ != null)
        {
            for(int i=0; i< edge_collider_.Length; i++)
            {
                Vector2[] poins = edge_collider_[i].points;
                for (int j = 0; j < poins.Length - 1; j++)
                {
                    GizmosUtility.DrawLine((Vector3)poins[j] + edge_collider_[i].transform.position, (Vector3)poins[j + 1] + edge_collider_[i].transform.position, color_);
                }
            }
        }
    }

    void Start()
    {
        // Application.isEditor is also true during play mode inside the editor, so the arrays are
        // replaced there as well.
        if(Application.isEditor == true)
        {
            circle_collider_ = GameObject.FindObjectsOfType<CircleCollider2D>();
            box_collider_    = GameObject.FindObjectsOfType<BoxCollider2D>();
        }
    }
}
