/*
 * Declares a private Skip method whose body is empty.
 */
using UnityEngine;

public class SkipTutorialBtn : MonoBehaviour {

	void Skip()
	{
	}

}
