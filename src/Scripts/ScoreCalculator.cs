/*
 * Scores each shot reported by TargetGoals by the angle between the shooter's up direction and the
 * target. It adds the hit's points and periodic Healthbar bonuses to a running score shown in
 * text, and forwards each hit's health change to the healthbar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using TMPro;

public class ScoreCalculator : MonoBehaviour
{

    public static Action<float> applyToHealthbar;
    [SerializeField] private HitQuality hitPerfect;
    [SerializeField] private HitQuality hitGreat;
    [SerializeField] private HitQuality hitGood;
    [SerializeField] private HitQuality hitMiss;
    [SerializeField] private TextMeshProUGUI scoreTMP;
    [SerializeField] private TextMeshProUGUI qualityText;
    private Vector2 textOffset = new Vector2(0.0f,1.0f);
    
    private int score;
    public int GetScore { get { return score; } }

    private void OnEnable(){
        TargetGoals.calculateScore += CalculateScore;
        Healthbar.scoreExtra += ScoreExtra;
    }
    private void OnDisable(){
        TargetGoals.calculateScore -= CalculateScore;
        Healthbar.scoreExtra -= ScoreExtra;
    }

    private void ScoreExtra(int extra){
        score += extra;
        scoreTMP.text = score.ToString();
    }
    private void ApplyHit(HitQuality type, Transform targetTransform){
        score += type.scoreValue;
        scoreTMP.text = score.ToString();
        qualityText.transform.position = targetTransform.position + (Vector3)textOffset;
        qualityText.text = type.qualityName;
        applyToHealthbar?.Invoke(type.applyToHealth);
    }

    private void CalculateScore(Transform original, MovementType type, Transform target, bool isLast){
        // Vector2.Angle is unsigned, so a target 20 degrees to either side gives 20.
        float angle = Vector2.Angle(original.up,target.position-original.position);
        // Every target but the last must be hit with Straight and the last with a turn; any other
        // pairing is a miss whatever the angle.
        if(!isLast && type != MovementType.Straight){
            ApplyHit(hitMiss, target.transform);
            return;
        }
        if(isLast && type == MovementType.Straight){
            ApplyHit(hitMiss, target.transform);
            return;
        }
        // minimumAngle acts as an exclusive upper bound and tiers are tried from best down, so
        // with limits 5, 15 and 30 an angle of 12 is Great.
        if(angle < hitPerfect.minimumAngle){
            ApplyHit(hitPerfect, target.transform);
            return;
        }
        if(angle < hitGreat.minimumAngle){
            ApplyHit(hitGreat, target.transform);
            return;
        }
        if(angle < hitGood.minimumAngle){
            ApplyHit(hitGood, target.transform);
            return;
        } 
        ApplyHit(hitMiss, target.transform);
    }

    [System.Serializable]
    public struct HitQuality {
        public string qualityName;
        [Range(0.0f,180.0f)] public float minimumAngle;
        public int scoreValue;
        public float applyToHealth;
    }
}
