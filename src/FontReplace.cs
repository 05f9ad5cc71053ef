/*
 * Serializable pairing of a language string with a list of UIFont entries.
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class FontReplace
{
	public string lng;
    public List<UIFont> listFont; 
}
