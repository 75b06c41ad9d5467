using UnityEngine;

/// <summary>
/// Pyramid of codes: one open cap per active bonus code, the others closed.
/// </summary>
public class RemplirPyramidScreen : MonoBehaviour {

	public RemplirBouchonCode[] ListBouchon;

	public void RemplirScreen(){
		UserManager userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		for(int i = 0; i < ListBouchon.Length; i++){
			if(i < userMan.listCode.Count){
				ListBouchon[i].Code = userMan.listCode[i];
				ListBouchon[i].remplirBouchon(true);
			}else{
				ListBouchon[i].remplirBouchon(false);
			}
		}
	}
}
