using UnityEngine;


/// <summary>
/// Shares the score on facebook.
/// </summary>
public class ShareOnFacebook : MonoBehaviour {
	/// <summary>
	/// Supplies the score text placed in the share link; must be assigned, since every share path
	/// reads data.text.
	/// </summary>
	public TextMesh data;
	
	/// <summary>
	/// When true, the share page is skipped and nexturl is opened as it stands.
	/// </summary>
	public bool directly_to_nexturl=false;
	public bool overridestring =false;
	public string nexturl=string.Empty;
	
	public bool touch=true;
	
	
	/// <summary>
	/// Copied into nexturl whenever overridestring is set, replacing any inspector value before the
	/// link is built.
	/// </summary>
	private string ovverridestring2="http://appworld.blackberry.com/webstore/content/59939495/";
	
	
	public static bool bonus=false;

	void OnMouseEnter () 
	{
		if(overridestring)
		{
			Debug.Log("overriging string...");
			nexturl=ovverridestring2;
			
		}
		if(touch)
		{
			if(Input.touchCount>0)
			{
				string facebook_url_prefix = "https://www.facebook.com/sharer/sharer.php?u=";
				// Score and nexturl are escaped together as one parameter, so the inner & stays
				// inside the u value instead of splitting the share link.
				string return_url= (!directly_to_nexturl) ? facebook_url_prefix + WWW.EscapeURL("http://share.example/share2.php?score="+data.text+"&nexturl=" + nexturl, System.Text.Encoding.UTF8) : nexturl;
				Application.OpenURL(return_url);
			}
			
			

		}
		if(!touch)
		{
			string facebook_url_prefix = "https://www.facebook.com/sharer/sharer.php?u=";
			string return_url= (!directly_to_nexturl) ? facebook_url_prefix + WWW.EscapeURL("http://share.example/share2.php?score="+data.text+"&nexturl=" + nexturl, System.Text.Encoding.UTF8) : nexturl;
			Application.OpenURL(return_url);
			
		}
		
	
		// Set even when no URL was opened, for example a touch build with no active touches.
		bonus=true;
		
		Debug.Log("touched fb button");
	}

	void OnMouseOver () 
	{
		// Runs every frame while the mouse is over the button; with touch on, a press opens the link
		// once, in the frame it begins.
		if(touch && Input.GetMouseButtonDown(0))
		{
		
			if(overridestring)
			{
				Debug.Log("overriging string...");
				nexturl=ovverridestring2;
				
				
			}
			
			string facebook_url_prefix = "https://www.facebook.com/sharer/sharer.php?u=";
			string return_url= (!directly_to_nexturl) ? facebook_url_prefix + WWW.EscapeURL("http://share.example/share2.php?score="+data.text+"&nexturl=" + nexturl, System.Text.Encoding.UTF8) : nexturl;
			Application.OpenURL(return_url);
			
				
		}
		
		// With touch off, hovering opened the link once in OnMouseEnter; here a press opens it once.
		if(!touch && Input.GetMouseButtonDown(0))
		{
				
			string facebook_url_prefix = "https://www.facebook.com/sharer/sharer.php?u=";
			string return_url= (!directly_to_nexturl) ?facebook_url_prefix + WWW.EscapeURL("http://share.example/share2.php?score="+data.text+"&nexturl=" + nexturl, System.Text.Encoding.UTF8) : nexturl;
			Application.OpenURL(return_url);
		}
	
			
		bonus=true;
				

		
		Debug.Log("touched fb button2");
	}
}
