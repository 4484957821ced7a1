/*
 * Drains a slider over time once the first game input arrives, reloads the active scene when it
 * reaches zero, and while running pays out a score bonus scaled by the slider every few seconds
 * through scoreExtra. Hit results from ScoreCalculator raise or lower the slider, and TargetGoals'
 * end event stops the payout coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

public class Healthbar : MonoBehaviour
{
    public static Action<int> scoreExtra;

    [SerializeField] private float decreasePerSecond = 0.1f;
    [SerializeField] private float timePerScoreExtra = 1.0f;
    private bool started;
    [SerializeField] private Slider slider;

    private void OnEnable(){
        InputBroadcast.onGameInput += StartHealthBar;
        ScoreCalculator.applyToHealthbar += ApplyToHealthbar;
        TargetGoals.theEnd += StopScoreExtra;
    }
    private void OnDisable(){
        InputBroadcast.onGameInput -= StartHealthBar;
        ScoreCalculator.applyToHealthbar -= ApplyToHealthbar;
        TargetGoals.theEnd -= StopScoreExtra;
    }

    private void StartHealthBar(MovementType type){
        // Guards against starting a second payout coroutine, since every later input also arrives
        // here.
        if(started)return;
        started = true;
        StartCoroutine(ScoreExtra());
    }
    private void StopScoreExtra(){
        StopAllCoroutines();
    }

    private IEnumerator ScoreExtra(){
        while(true){
            // The bonus is ten times the slider value, rounded, so 0.73 gives 7.
            scoreExtra?.Invoke(Mathf.RoundToInt(10*slider.value));
            yield return new WaitForSeconds(timePerScoreExtra);
        }
    }

    private void Update()
    {
        if(!started)return;
        slider.value -= decreasePerSecond * Time.deltaTime;
        if(slider.value <= 0.0f){
            Debug.Log("You lost!");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void ApplyToHealthbar(float value){
        slider.value += value;
    }
}
