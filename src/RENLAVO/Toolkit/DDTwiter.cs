/*
 * Opens a fixed Twitter page in the default browser through Application.OpenURL; the private
 * constructor keeps the class static-only.
 */
using UnityEngine;

namespace RENLAVO {
public class DDTwiter
{
	private	DDTwiter()
	{
	}
	
	public static void OpenTwitterPage()
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}
}

} // DD
