/*
 * Behaviour whose Unity callbacks, OnEnable and OnDisable included, do nothing.
 */
using UnityEngine;

public class OnInterstitialCalled : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }


}
