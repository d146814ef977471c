/*
 * Shows succeeded holds and progress toward the goal as whole numbers. Reward % Goal restarts
 * progress each time the goal is reached, so Reward 7 with Goal 5 shows 2/5.
 */
using TMPro;
using UnityEngine;

public class DisplayScore : MonoBehaviour
{

    [SerializeField] private TextMeshPro total;
    [SerializeField] private TextMeshPro reward;

    private void Start()
    {
        total.text = "0";
        reward.text = Singleton<Variables>.Instance.Reward.ToString("F0") + "/" + Singleton<Variables>.Instance.Goal.ToString("F0");
    }

    private void Update()
    {
        total.text = Singleton<Variables>.Instance.HoldTimeSucceeded.ToString("F0");
        reward.text = (Singleton<Variables>.Instance.Reward % Singleton<Variables>.Instance.Goal).ToString("F0")
            + "/" + Singleton<Variables>.Instance.Goal.ToString("F0");
    }
}
