/*
 * Plays pooled particle effects at a screen position. Each public method takes the next child of
 * its effect's parent object, moves it to a world point and re-enables it. Three counters cycle
 * round-robin through the pools and wrap to zero at each pool's child count. Screen positions
 * become world points by casting a ray from the main camera and taking the point 12 units along
 * it.
 */
using UnityEngine;
using ZenraNia;

public class EffectsController : Singleton<EffectsController> {

    public GameObject TapParticles;
    public GameObject DustParticles;
    public GameObject SuccessParticles;

    private int numTap, numDust, numSuccess;

    public void ShowTapParticles(Vector3 gesturePosition) {
        Vector3 worldObjectPosition = CalculateWorldPosition(gesturePosition);
       
        Transform currentParticle = TapParticles.transform.GetChild(numTap);        
        // Switching off before moving and switching back on re-enables a child that may still be
        // active from an earlier use.
        currentParticle.gameObject.SetActive(false);
        currentParticle.position = worldObjectPosition;
        currentParticle.gameObject.SetActive(true);
        
        // With three children the index runs 0, 1, 2, 0.
        numTap++;        
        if (numTap >= TapParticles.transform.childCount) {
            numTap = 0;
        }  
    }
    public void ShowSmokeParticles(Vector3 gesturePosition) {
        Vector3 worldObjectPosition = CalculateWorldPosition(gesturePosition);
       
        Transform currentParticle = DustParticles.transform.GetChild(numDust);        
        currentParticle.gameObject.SetActive(false);
        currentParticle.position = worldObjectPosition;
        currentParticle.gameObject.SetActive(true);
        
        numDust++;        
        if (numDust >= DustParticles.transform.childCount) {
            numDust = 0;
        }  
    }
    public void ShowSuccessParticles(Vector3 gesturePosition) {
        Vector3 worldObjectPosition = CalculateWorldPosition(gesturePosition);
       
        Transform currentParticle = SuccessParticles.transform.GetChild(numSuccess);        
        currentParticle.gameObject.SetActive(false);
        currentParticle.position = worldObjectPosition;
        currentParticle.gameObject.SetActive(true);
        
        numSuccess ++;        
        if (numSuccess >= SuccessParticles.transform.childCount) {
            numSuccess = 0;
        }  
    }

    Vector3 CalculateWorldPosition(Vector3 gesturePosition) {
        Ray ray = Camera.main.ScreenPointToRay (gesturePosition);
        Vector3 pos = ray.GetPoint (12);
        return pos;
    }

}
