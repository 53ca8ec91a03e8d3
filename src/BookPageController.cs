/*
 * Turns a click on a book page into a scene switch chosen by the name of the sprite in
 * checkingImage. Awake hooks SceneNext to the page's button, and SceneNext compares the sprite
 * name against eight names, each tied to a scene. If no name matches, it starts a purchase of
 * Products.SKU_ADMOB and asks Book.Instance to refresh its pages.
 */
using UnityEngine;
using UnityEngine.UI;


using OBTAVEL;
using OBTAVEL.IAP;

public class BookPageController : MonoBehaviour {

 

    public Image checkingImage;


    public void Awake(){
      // A Button is needed on this same GameObject, or btn is null and the listener line fails.
      Button btn = this.GetComponent<Button>();
      btn.onClick.AddListener(SceneNext);
    }

    public void SceneNext(){
        
        
       // The match is exact against the sprite asset's name, so renaming a sprite sends its page
       // to the purchase branch.
       if(checkingImage.sprite.name == "бисквит"){
          SceneLoader.SwitchToScene(Scenes.Biscuit);
       }
       else if(checkingImage.sprite.name == "варенье"){
         SceneLoader.SwitchToScene(Scenes.Jam);
       }
       else if(checkingImage.sprite.name == "еклеры"){
          SceneLoader.SwitchToScene(Scenes.Ekler);
       }
       else if(checkingImage.sprite.name == "блинчики"){
         SceneLoader.SwitchToScene(Scenes.level1);
       }
       else if(checkingImage.sprite.name == "кекс"){
         SceneLoader.SwitchToScene(Scenes.level2);
       }
       else if(checkingImage.sprite.name == "смузи"){
          SceneLoader.SwitchToScene(Scenes.IceCream);
       }
       else if(checkingImage.sprite.name == "торт"){
          SceneLoader.SwitchToScene(Scenes.level3);
       }
       else if(checkingImage.sprite.name == "яйцо"){
          SceneLoader.SwitchToScene(Scenes.level4);
       }
       else{
         Debug.Log("Buy me");
         // UpdatePages runs as soon as Purchase returns.
         BillingManager.Purchase(Products.SKU_ADMOB);
         Book.Instance.UpdatePages();
         
       }

    }

}
