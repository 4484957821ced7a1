/*
 * Turns key presses into MovementType events and reloads the scene on R.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class InputBroadcast : MonoBehaviour
{
    public static Action<MovementType> onGameInput;

    private void Start() {
        Application.targetFrameRate=144;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Z)){
            onGameInput?.Invoke(MovementType.Left);
        }
        else if(Input.GetKeyDown(KeyCode.X)){
            onGameInput?.Invoke(MovementType.Right);
        }
        else if(Input.GetKeyDown(KeyCode.N) || Input.GetKeyDown(KeyCode.M)){
            onGameInput?.Invoke(MovementType.Straight);
        }
        if(Input.GetKeyDown(KeyCode.R)){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}

public enum MovementType {
    Left,
    Right,
    Straight
}
