/*
 * Level-one story popup: each nextStory tap bumps iTapNo and sets the matching text. The fourth
 * tap also turns Next into a close button through changeCloseBtn, and later taps change nothing.
 */
using UnityEngine;

public class StoryLv01_01 : Story
{

	// Use this for initialization
	void Start ()
    {
      
	}

    public void nextStory()
    {
        iTapNo++;
        switch (iTapNo)
        {
            case 1:
                uilText.text = "text01";
                break;
            case 2:
                uilText.text = "text02";
                break;
            case 3:
                uilText.text = "text03";
                break;
            case 4:
                uilText.text = "text04";

                changeCloseBtn();
                break;
        }
    }

}
