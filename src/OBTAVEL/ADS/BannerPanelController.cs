/*
 * Sizes and anchors this object's RectTransform to match the banner size and anchor reported
 * through BannerListener's BannerUpdated, enlarging it by a margin proportional to banner height.
 * The RectTransform is cached in Awake, and nothing happens before that.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
	[RequireComponent( typeof( RectTransform ) )]
	public class BannerPanelController : BannerListener 
	{
		private RectTransform panel;
		
		protected float margin = 0.2f;
		
		private void Awake()
		{
			panel	= GetComponent<RectTransform>();
		}
		
		/// <summary>
		/// устанавливает отступ между редактируемым участком на канвасе и баннером
		/// </summary>
		/// <value>The margin.</value>
		public float Margin
		{
			get { return margin; }
			// The setter reapplies the layout immediately through UpdateBannerPanel.
			set { margin = value; UpdateBannerPanel(); }
		}

		protected override void BannerUpdated( Vector2 sz, Vector2 anchor )
		{
			if( panel != null )
			{
				
				// The margin is a fraction of banner height that is added to both width and
				// height; a 100 px tall banner with margin 0.2 grows by 20 on each axis.
				float margin_s = sz.y * margin;
				sz.x +=  margin_s;
				sz.y +=	 margin_s;
				
				panel.sizeDelta		= sz;
				panel.pivot			= anchor;
				panel.anchorMax		= anchor;
				panel.anchorMin		= anchor;
				panel.anchoredPosition = GetPos( margin_s, anchor );
			}
		}
		
		private Vector2 GetPos( float delta_size, Vector2 pivot )
		{
			// Half of the growth is shifted outward on edge-anchored axes, so the extra size is
			// split evenly around the banner; a centred axis (pivot 0.5) gets no offset because it
			// already grows on both sides.
			delta_size *= 0.5f;
			return new Vector2( GetAxisOffset( delta_size, pivot.x ), GetAxisOffset( delta_size, pivot.y ) );
		}
		
		private float GetAxisOffset( float offset, float pivot )
		{
			float val = 0;
			if( pivot == 0f )
			{
				val -= offset;
			}
			if( pivot == 1f )
			{
				val += offset;
			}
			return val;
		}
		
	}

}
