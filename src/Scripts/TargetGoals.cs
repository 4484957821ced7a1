/*
 * Each input scores the current target and hides it, but the last target instead becomes the next
 * shooter with this object's rotation while this one deactivates. A shooter enabled with no
 * targets signals theEnd.
 */
using UnityEngine;
using System;

public class TargetGoals : MonoBehaviour
{
    public static Action<Transform, MovementType, Transform, bool> calculateScore;
    public static Action theEnd;
    private int currentTarget;
    [SerializeField] private GameObject[] targets;
    [SerializeField] private GameObject[] lookAhead;
    private void OnEnable(){
        InputBroadcast.onGameInput += Shoot;
        if(targets.Length == 0){
            theEnd?.Invoke();
            Debug.Log("You Win!");
        }
    }
    private void OnDisable(){
        InputBroadcast.onGameInput -= Shoot;
    }

    private void Start() {
        if(targets.Length!=0)HighlightTarget(Color.red);
    }

    private void Shoot(MovementType type)
    {
        // Scoring runs before the target is hidden or handed over.
        calculateScore?.Invoke(transform,type,targets[currentTarget].transform,currentTarget==targets.Length-1);
        if(currentTarget == targets.Length - 1){
            for(int i = 0; i < lookAhead.Length; ++i){
                lookAhead[i].SetActive(true);
            }
            // The new shooter starts with this one's rotation, and Straight keeps the current spin
            // direction rather than stopping it.
            targets[currentTarget].transform.eulerAngles = transform.eulerAngles;
            // Subscribing during onGameInput's invocation does not make the new shooter react to
            // the same press, since the running delegate list is fixed.
            targets[currentTarget].GetComponent<TargetGoals>().enabled = true;
            targets[currentTarget].GetComponent<TargetMovement>().enabled = true;
            targets[currentTarget].GetComponent<LineRenderer>().enabled = true;
            targets[currentTarget].GetComponent<TargetMovement>().TurnOn(type==MovementType.Straight?GetComponent<TargetMovement>().GetMoveType : type);
            HighlightTarget(Color.white);
            gameObject.SetActive(false);
        }
        else
            targets[currentTarget].SetActive(false);
        currentTarget++;
        if(currentTarget < targets.Length)HighlightTarget(Color.red);
    }

    private void HighlightTarget(Color color){
        targets[currentTarget].GetComponent<SpriteRenderer>().color = color;
    }
}
