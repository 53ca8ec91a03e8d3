using UnityEngine;
using System.Collections.Generic;

namespace PromoPlugin {
	/// <summary>
	/// Promo icon strip. It sizes the icon against the mask and forwards reposition events to the
	/// parent PromoAnimatedUI.
	/// </summary>
	public class MovableIcon : MovableObject {
		
		/// <summary>
		/// Reference to promo animator.
		/// </summary>
		private PromoAnimatedUI promo_animator;
		
		/// <summary>
		/// Cached promo icons.
		/// </summary> 
		private List <PromoButton> icons = new List <PromoButton>();
		
		void Awake () {
			promo_animator = GetComponentInParent <PromoAnimatedUI>();
		}
		
		
		/// <summary>
		/// FixIconSize runs before base.Start so the base sees the final size. CacheItems runs
		/// after it and sees items_to_move as it is by then.
		/// </summary>
		protected override void Start () 
		{
			FixIconSize();
		
			base.Start();

			CacheItems();
		}
		
		/// <summary>
		/// Fixs the size of the icon according to the mask size.
		/// </summary>
		void FixIconSize () 
		{

			// preserveAspect keeps the sprite undistorted inside a rect that may be stretched
			// below.
			obj.GetComponent<UnityEngine.UI.Image>().preserveAspect = true;



			if(direction==Directions.Vertical){
                
				// For example, a 200-high mask and a 100-wide icon need at least 300 height. The
				// size only ever grows.
				float min_height  = mask.rect.height + obj.rect.width;

				if(obj.rect.height < min_height)
					obj.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, min_height);
			}else{

				float min_width = mask.rect.width + obj.rect.height;

				if(obj.rect.width < min_width)
					obj.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, min_width);

			}
		}

		/// <summary>
		/// Caches the items.
		/// </summary>
		void CacheItems () {
			// Starts at icons.Count, so only new items are added and indices stay aligned with
			// items_to_move while that list only grows.
			for(int j=icons.Count;j<items_to_move.Count;j++ )
				icons.Add(items_to_move[j].GetComponentInChildren<PromoButton>());
		}

		/// <summary>
		/// Handles the event, when one of the icon is repositioned.
		/// </summary>
		/// <param name="index">Repositioned icon index</param> 
		protected override void ItemRepositioned (int index)
		{ 
			
			// Recached first so that an index for a newly added item is in range.
			CacheItems();

			if(promo_animator!=null){
				promo_animator.OnItemRepositioned (icons[index], icons.Count);
			}else{
				Debug.LogError("PromoAnimatedUI not found on scene");
			}
		}
		
	}
	
}
