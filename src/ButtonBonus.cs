/*
 * Shows how many of one bonus the player holds and, on click, passes a copy of that bonus to the
 * scene's GameController for activation. While enabled it listens to AllGameController's shared
 * button events, so its collider is switched off and back on together with the other buttons.
 */
using UnityEngine;

public class ButtonBonus : MonoBehaviour
{
	public UILabel bonusValue;		//value bonus
	public Bonus thisBonus;			//Bonus
	private GameController gc;
	public BonusType typeBonus;		//Type of bonus
	
	public bool ButtonContinueGameOver;		//is for continue button gameover
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a hidden button from leaving a handler
	/// on the singleton, which survives scene loads.
	/// </summary>
	private void OnEnable(){												//OnEnable
		AllGameController.instance.DesactiveButtonEvent += DesactiveButton;
		AllGameController.instance.ActiveButtonEvent += ReactiveButton;
	}
	
	
	private void OnDisable(){												//OnDisable
		AllGameController.instance.DesactiveButtonEvent -= DesactiveButton;		
		AllGameController.instance.ActiveButtonEvent -= ReactiveButton;	
	}
	
	
	private void DesactiveButton(){											//DesactiveButton
		if(collider != null){
			collider.enabled = false;
		}
	}
	
	
	private void ReactiveButton(){											//ReactiveButton
		if(collider != null){
			collider.enabled = true;
			GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
	
	
	//SetButton
	public void setButton(Bonus bonus = null){
		if(bonus != null){
			thisBonus = new Bonus(bonus);
			// Only the continue bonus on the game-over popup gets a full sentence with its count;
			// every other case shows just the quantity.
			if(thisBonus.fromStringToBonusType() == BonusType.continueButton && ButtonContinueGameOver){
				bonusValue.text = "Vous disposez de " + thisBonus.qte + " super bonus \"continuer\" qui vous permet de continuer la mission.";
			}else{
				setButtonShowOff(bonus);
			}
			
			// A quantity of zero turns the box collider off so the bonus cannot be clicked; a null
			// bonus does the same and shows "0".
			if(thisBonus.qte == 0){
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}else{
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}else{
			bonusValue.text = "0";
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	
	//SetButton
	public void setButtonShowOff(Bonus bonus = null){
		if(bonus != null){
			thisBonus = new Bonus(bonus);
			bonusValue.text = thisBonus.qte.ToString();
		}else{
			bonusValue.text = "0";
		}
	}
	
	
	private void OnClick ()
	{
		// Found by tag on the first click and cached for later clicks.
		if(gc == null){
			gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		}
		
		gc.ActivateBonus(thisBonus);
	}
}
