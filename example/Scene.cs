// The game's one scene, built in code as the Unity scene would hold it; private serialized fields are set by name, as Unity's loader does.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Static fields keep the objects of the latest Build, which Player.Load reruns on each load, for
/// Program's output and the tests to read.
/// </summary>
public static class Scene
{
    public static Slider slider;
    public static TextMeshProUGUI scoreText;
    public static TextMeshProUGUI qualityText;
    public static GameObject target, first, second, third;

    public static void Build(){
        var game = new GameObject();
        // Player.Frame sends Start and Update in the order components are added, so InputBroadcast
        // gets them before everything else.
        game.AddComponent<InputBroadcast>();
        slider = game.AddComponent<Slider>();
        slider.value = 1;
        Set(game.AddComponent<Healthbar>(), "slider", slider);
        scoreText = new GameObject().AddComponent<TextMeshProUGUI>();
        qualityText = new GameObject().AddComponent<TextMeshProUGUI>();
        var scoreCalculator = game.AddComponent<ScoreCalculator>();
        // Four grades with minimumAngle rising 5, 15, 30, 180; the arguments fill qualityName,
        // minimumAngle, scoreValue and applyToHealth in that order.
        Set(scoreCalculator, "hitPerfect", Hit("Perfect", 5, 100, 0.1f));
        Set(scoreCalculator, "hitGreat", Hit("Great", 15, 50, 0.05f));
        Set(scoreCalculator, "hitGood", Hit("Good", 30, 20, 0));
        Set(scoreCalculator, "hitMiss", Hit("Miss", 180, 0, -0.2f));
        Set(scoreCalculator, "scoreTMP", scoreText);
        Set(scoreCalculator, "qualityText", qualityText);
        Set(game.AddComponent<WinLogic>(), "scoreCalculator", scoreCalculator);

        // Planets are made last to first because each one's targets and lookAhead arrays must
        // already hold the later objects; only first starts with TargetGoals, TargetMovement and
        // LineRenderer enabled.
        third = Planet(1, -1, false, new GameObject[0], new GameObject[0]);
        second = Planet(0, -1, false, new[] { third }, new GameObject[0]);
        target = new GameObject();
        target.AddComponent<SpriteRenderer>();
        target.transform.position = new Vector3(1, 0, 0);
        first = Planet(0, 0, true, new[] { target, second }, new[] { third });
        // Deactivated before Player.Load sends OnEnable, so third gets neither OnEnable nor Start
        // until it is activated.
        third.SetActive(false);
    }

    private static GameObject Planet(float x, float y, bool enabled, GameObject[] targets, GameObject[] lookAhead){
        var planet = new GameObject();
        planet.transform.position = new Vector3(x, y, 0);
        planet.AddComponent<SpriteRenderer>();
        var targetGoals = planet.AddComponent<TargetGoals>();
        Set(targetGoals, "targets", targets);
        Set(targetGoals, "lookAhead", lookAhead);
        // Setting false on the new component sends it OnDisable at once, since the object is
        // active; true changes nothing.
        targetGoals.enabled = enabled;
        planet.AddComponent<TargetMovement>().enabled = enabled;
        planet.AddComponent<LineRenderer>().enabled = enabled;
        return planet;
    }

    private static ScoreCalculator.HitQuality Hit(string name, float minimumAngle, int score, float health){
        return new ScoreCalculator.HitQuality { qualityName = name, minimumAngle = minimumAngle, scoreValue = score, applyToHealth = health };
    }

    /// <summary>
    /// Reaches only non-public instance fields declared on the component's own type, by exact name;
    /// an unknown name makes GetField return null and this line throw.
    /// </summary>
    private static void Set(object component, string field, object value){
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
