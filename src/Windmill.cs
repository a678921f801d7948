using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Windmill : MonoBehaviour
{
    [SerializeField] private Transform _fan;
    
    private float _fanSpeed;
    [SerializeField] private float _minFanSpeed = 60f;
    [SerializeField] private float _maxFanSpeed = 120f;
    
    [SerializeField] private float _rotateRange = 30f;

    private IEnumerator Start()
    {
        _fanSpeed = VGRandom.Range(_minFanSpeed, _maxFanSpeed);
        
        // The base local yaw is read once. Each sway aims at base ± half of _rotateRange (30 gives
        // ±15 degrees), so the mill never drifts further.
        float angle = transform.localEulerAngles.y;
        
        while (true)
        {
            float time = VGRandom.Range(3f, 10f);
            
            transform.DOLocalRotate(new Vector3(0f, angle + VGRandom.Range(-_rotateRange * 0.5f, _rotateRange * 0.5f)), time)
                .SetEase(Ease.InOutCubic);
            
            // Adds a 0–5 s pause after each turn ends, so turns never stack.
            yield return new WaitForSeconds(time + VGRandom.Range(0f, 5f));
        }
    }

    private void Update()
    {
        _fan.Rotate(0f, 0f, _fanSpeed * Time.deltaTime);
    }
}
