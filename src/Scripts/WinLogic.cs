/*
 * On theEnd, freezes the game by setting timeScale to zero and logs the final score; Start
 * restores it because timeScale persists across scene reloads.
 */
using UnityEngine;

public class WinLogic : MonoBehaviour
{
    [SerializeField] private ScoreCalculator scoreCalculator;

    private void OnEnable(){
        TargetGoals.theEnd += ShowEnd;
    }
    private void OnDisable(){
        TargetGoals.theEnd -= ShowEnd;
    }
    
    private void Start() {
        Time.timeScale = 1.0f;
    }

    private void ShowEnd(){
        Time.timeScale  = 0.0f;
        Debug.Log("Total Score: " + scoreCalculator.GetScore.ToString());
    }
}
