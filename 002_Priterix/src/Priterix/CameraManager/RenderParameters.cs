/*
 * Holds the per-frame values the screen output needs: where the boxed picture sits on screen, how
 * the captured texture is offset and scaled relative to the requested view, and two matrices
 * derived from these. Every Set overload ends in the Vector4 one. That overload stores the vectors
 * and rebuilds both matrices from the current Screen size, so it must be called again whenever the
 * screen or framing changes.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    public class RenderParameters
    {
        /// <summary>
        /// (left margin, bottom margin, width fraction, height fraction), from
        /// CreateScreenBoxVector.
        /// </summary>
        public Vector4 screen_box_ = Vector4.zero;
        /// <summary>
        /// (offset x, offset y, requested width, requested height) in world units.
        /// </summary>
        public Vector4 offset_ = Vector4.zero;
        public Vector2 output_size_ = Vector2.zero;

        //Internal utility Matrixes
        public Matrix4x4 screen_to_viewport_matrix_;
        public Matrix4x4 texture_uv_to_screen_uv_matrix_;

        public Vector2 pCameraOffset { get { return new Vector2(offset_.x, offset_.y); } }

        public RenderParameters()
        {
            // Full screen, no offset and unit sizes make texture_uv_to_screen_uv_matrix_ the
            // identity; output_size must be non-zero because it is divided by.
            Set(1, 1);
        }

        public void Set(Vector4 screen_box, Vector4 offset, Vector2 output_size)
        {
            screen_box_ = screen_box;
            offset_ = offset;
            output_size_ = output_size;

            var halfVector2 = (Vector2.one / 2);
            var screenBoxVector3 = new Vector3(1f / screen_box.z, 1f / screen_box.w, 1);
            var tmpOffset = new Vector2(offset.x / output_size.x, offset.y / output_size.y);
            var offsetVector3 = new Vector3(offset.z / output_size.x, offset.w / output_size.y, 1);

            // Read right to left: scale about the center by 1 / box fraction, then scale about the
            // center by requested / output size and shift by -offset / output size.
            texture_uv_to_screen_uv_matrix_ = Matrix4x4.TRS((Vector3)(halfVector2 - tmpOffset), Quaternion.identity, offsetVector3) *
                                              Matrix4x4.TRS(-(Vector3)halfVector2, Quaternion.identity, Vector3.one) *
                                              Matrix4x4.TRS(halfVector2, Quaternion.identity, screenBoxVector3) *
                                              Matrix4x4.TRS(-(Vector3)halfVector2, Quaternion.identity, Vector3.one);

            var tmpResolution = new Vector2(1f / Screen.width, 1f / Screen.height);
            // Maps a screen pixel to 0–1 within the box. On a screen 1920 wide with a 0.75 box,
            // pixel 240 goes to 0.125, then -0.375, then -0.5, then 0, while pixel 960 stays at
            // 0.5.
            screen_to_viewport_matrix_ = Matrix4x4.TRS((Vector3)halfVector2, Quaternion.identity, Vector3.one) *
                                         Matrix4x4.TRS(Vector3.zero, Quaternion.identity, screenBoxVector3) *
                                         Matrix4x4.TRS(-(Vector3)halfVector2, Quaternion.identity, Vector3.one) *
                                         Matrix4x4.TRS(Vector3.zero, Quaternion.identity, (Vector3)tmpResolution);
        }

        public void Set(float width_fraction, float height_fraction, Vector2 offset, Vector2 requested_size, Vector2 output_size)
        {
            Set(CreateScreenBoxVector(width_fraction, height_fraction),
                CreateOffsetVector(offset, requested_size),
                output_size);
        }

        public void Set(float width_fraction, float height_fraction)
        {
            Set(CreateScreenBoxVector(width_fraction, height_fraction),
                CreateDefaultOffsetVector(),
                Vector2.one);
        }

        public static Vector4 CreateScreenBoxVector(float width_fraction, float height_fraction)
        {
            // Margins center the box, so 0.75 × 1 gives (0.125, 0, 0.75, 1); they use the absolute
            // fraction, while z and w keep the sign.
            return new Vector4((1f - Mathf.Abs(width_fraction)) / 2f,
                                (1f - Mathf.Abs(height_fraction)) / 2f,
                                width_fraction,
                                height_fraction);
        }

        public static Vector4 CreateDefaultOffsetVector()
        {
            return CreateOffsetVector(Vector2.zero, Vector2.one);
        }

        public static Vector4 CreateOffsetVector(Vector2 offset, Vector2 requested_size)
        {
            return new Vector4(offset.x,
                                offset.y,
                                requested_size.x,
                                requested_size.y);
        }
    }
}
