/*
 * Spins the object about its z axis at 300 degrees per second, counterclockwise for Left and
 * clockwise for Right; Straight holds its current angle.
 */
using UnityEngine;

public class TargetMovement : MonoBehaviour
{
    private MovementType type = MovementType.Right;
    public MovementType GetMoveType {get {return type;}}
    private float speed = 300.0f;
    public void TurnOn(MovementType t){
        type = t;
    }

    private void Update() {
        switch(type){
            case MovementType.Left:
                transform.eulerAngles += Vector3.forward * speed * Time.deltaTime;
                break;
            case MovementType.Right:
                transform.eulerAngles -= Vector3.forward * speed * Time.deltaTime;
                break;
        }
    }
}
