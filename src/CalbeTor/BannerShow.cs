/*
 * Forces the AdsManager singleton, and with it the saved ad-removed flag, to load when this object
 * wakes.
 */
using UnityEngine;

namespace CalbeTor
{
public class BannerShow : MonoBehaviour
{
    
    public BannerShow()
    {
    }

    void Awake()
    {
        AdsManager ads = AdsManager.instance;
    }

    void Start()
    {

    }
}
}
