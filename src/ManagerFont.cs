/*
 * Picks the font set for the current TextManager language, or the last entry as the default, and
 * sets it as the replacement for each referenced font by matching index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerFont : MonoBehaviour 
{
	public List<UIFont> listFontRef;
    public List<FontReplace> listFontReplacement;

	private void Awake(){
		for(int j=0;j<listFontReplacement.Count;j++){
			if(j == listFontReplacement.Count-1){ //Default
				for(int i=0;i<listFontRef.Count;i++){
					listFontRef[i].replacement = listFontReplacement[j].listFont[i];
				}
			}else if(listFontReplacement[j].lng == TextManager.Lang){
				for(int i=0;i<listFontRef.Count;i++){
					listFontRef[i].replacement = listFontReplacement[j].listFont[i];
				}
				break;
			}
		}
	}

}
