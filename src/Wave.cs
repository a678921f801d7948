/*
 * Animates a wave in an endless loop. After a random pause it shrinks the object from _fromSize to
 * _toSize while sinking it from its starting local position toward _yMove, and can play a delayed
 * sound. It then waits for the animation to finish before the next pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Wave : MonoBehaviour
{
    [SerializeField] private AudioSource _audio;
    [SerializeField] private float _audioDelay;

    private Vector3 _position;

    [SerializeField] private float _fromSize = 3f, _toSize = 1f;
    [SerializeField] private float _minTime = 3f;
    [SerializeField] private float _maxTime = 5f;
    
    [SerializeField] private float _minRestartTime = 5f;
    [SerializeField] private float _maxRestartTime = 10f;
    
    [SerializeField] private float _yMove = -1f;

    private IEnumerator Start()
    {
        // The starting position is captured once, so every cycle restarts from it.
        _position = transform.localPosition;
        transform.SetLocalScale(_fromSize);
        while (true)
        {
            yield return new WaitForSeconds(VGRandom.Range(_minRestartTime, _maxRestartTime));
            float time = VGRandom.Range(_minTime, _maxTime);
            
            // ChangeStartValue snaps the scale back to _fromSize each cycle, rather than tweening
            // on from where the last cycle ended.
            transform.DOScale(_toSize, time)
                .ChangeStartValue(Vector3.one * _fromSize)
                .SetEase(Ease.OutQuad);
            
            transform.DOLocalMoveY(_yMove, time)
                .ChangeStartValue(_position)
                .SetEase(Ease.InExpo);

            if (_audio != null)
            {
                VGUtilites.Delay(this, _audioDelay, () => _audio.PlayOneShot(_audio.clip));
            }
            
            yield return new WaitForSeconds(time);
        }
    }
}
