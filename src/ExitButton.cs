/*
 * Quits the application when this object receives an OnClick message.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{	    
    void OnClick()
    {
        Application.Quit();
    }
}
