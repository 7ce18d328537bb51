/*
 * Reloads scene index 0 once more than one second of frame time has accumulated.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    float timer;
    void Update()
    {
        timer += Time.deltaTime;
        if(timer>1)
        {
            Restart();
        }
    }    
    public void Restart()
    {
        Application.LoadLevel(0);
    }
}
