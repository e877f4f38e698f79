/*
 * Wraps a level area texture and reports edits to listeners through three events.
 * SetLevelAreaPixel raises a discovery event for each pixel it writes. Only ApplyLevelAreaTexture
 * uploads the batch through Texture2D.Apply and raises the applied event, so callers write their
 * pixels first and apply once afterwards.
 */
using UnityEngine;

namespace Priterix.LevelGeneration
{
    public class LevelAreaShaderData
    {
        public event LevelAreaShaderDataChangedDelegate OnLevelAreaTextureChanged;
        public event LevelAreaShaderDataChangedDelegate OnLevelAreaTextureApplied;
        public event Exploration.LevelAreaTextureDiscoveryModifyDelegate OnTexureDiscoveryModified;
	
		public LevelAreaShaderData()
		{
		
		}

        public Texture2D pLevelAreaTexture { get; set; }

        private void RaiseOnLevelAreaTextureChanged()
        {
            if (OnLevelAreaTextureChanged != null)
            {
                OnLevelAreaTextureChanged(this);
            }
        }

        private void RaiseOnLevelAreaTextureApplied()
        {
            if (OnLevelAreaTextureApplied != null)
            {
                OnLevelAreaTextureApplied(this);
            }
        }

        private void RaiseOnTexureDiscoveryModified(int x, int y, float discovery)
        {
            if (OnTexureDiscoveryModified != null)
            {
                OnTexureDiscoveryModified(x, y, discovery);
            }
        }

        public void SetTextures(Texture2D level_area_texture)
        {
            // Only the changed event is raised; listeners receive this object and read the new
            // texture from pLevelAreaTexture.
            this.pLevelAreaTexture = level_area_texture;

            RaiseOnLevelAreaTextureChanged();
        }

        public void SetLevelAreaPixel(int x, int y, Color color)
        {
            pLevelAreaTexture.SetPixel(x, y, color);

            // The pixel's alpha is reported as its discovery value; for example, alpha 0.5 gives
            // discovery 0.5 at that x and y.
            RaiseOnTexureDiscoveryModified(x, y, color.a);
        }

        public void ApplyLevelAreaTexture()
        {
            pLevelAreaTexture.Apply();

            RaiseOnLevelAreaTextureApplied();
        }
    }
}
