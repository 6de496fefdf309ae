/*
 * Decides, each time a platform is enabled, which single pickup or hazard it carries, and
 * re-applies the current environment's stair mesh. Choices are tried in a fixed order (ruby,
 * shield, power, blade, laser, spike) and the first that passes wins, so later checks aren't
 * evaluated and their counters don't advance. The counters are static and shared by every
 * platform, so the spacing rules span the whole run rather than one object.
 */
using UnityEngine;

/// <summary>
/// Platform view.
/// </summary>
public class PlatformView : MonoBehaviour
{

    /// <summary>
    /// The ruby object.
    /// </summary>
    public GameObject rubyObject;
    /// <summary>
    /// The shield object.
    /// </summary>
    public GameObject shieldObject;
    /// <summary>
    /// The power object.
    /// </summary>
    public GameObject powerObject;
    /// <summary>
    /// The blade object.
    /// </summary>
    public GameObject bladeObject;
    /// <summary>
    /// The spike object.
    /// </summary>
    public GameObject spikeObject;
    public GameObject laserObject;
    /// <summary>
    /// The mesh.
    /// </summary>
    public MeshFilter mesh;

    /// <summary>
    /// The shield count.
    /// </summary>
    public static int shieldCount;
    /// <summary>
    /// The power count.
    /// </summary>
    public static int powerCount;

    /// <summary>
    /// The count.
    /// </summary>
    private static int count;

    /// <summary>
    /// The minimum count of platforms between hazards.
    /// </summary>
    private static int min = 5;

    public void Enable()
    {
        DisableAll();
		// Below a score of 3, only rubies can appear, and only during the bonus round. Hazards and
		// power-ups start from score 3.
		if (ScoreManager.score > 2)
        {
            if (IsToShowRuby())
            {
                rubyObject.SetActive(true);
            }
            else if (IsToShowShield())
            {
                shieldObject.SetActive(true);
            }
            else if (IsToShowPower())
            {
                powerObject.SetActive(true);
            }
            else if (IsToShowBlade())
            {
                // Resetting the shared count keeps hazards apart. This call ends with count at 1,
                // and count must exceed min (5) at check time, so the sixth platform after this
                // one is the first that can get a hazard.
                count = 0;
                bladeObject.SetActive(true);
            }
            else if (IsToShowLaser())
            {
                count = 0;
                laserObject.SetActive(true);
            }
            else if (IsToShowSpike())
            {
                count = 0;
                spikeObject.SetActive(true);
            }
			// Runs for every platform above score 2 whatever it carries, so pickup platforms also
			// count toward hazard spacing.
			count++;
        } 
        else if (IsToShowRuby() && GlobalData.isInBonusRound)
        {
            rubyObject.SetActive(true);
        }
        // Applied on every Enable so a reused platform takes the stair mesh of whichever
        // environment is current.
        mesh.mesh = EnvironmentController.Instance.environments[EnvironmentController.Instance.index].stairMesh ;
    }

    public void Start()
    {
        mesh.mesh = EnvironmentController.Instance.environments[EnvironmentController.Instance.index].stairMesh ;
    }

    private void DisableAll()
    {
        rubyObject.SetActive(false);
        shieldObject.SetActive(false);
        powerObject.SetActive(false);
        laserObject.SetActive(false);
        bladeObject.SetActive(false);
        spikeObject.SetActive(false);
    }

    private bool IsToShowRuby()
    {
        if (rubyObject)
        {
            // Integer Random.Range excludes the maximum, so this is a 1-in-9 roll (0 to 8). In the
            // bonus round every eligible platform shows a ruby, and x lands on an integer from -2
            // to 1.
            if (Random.Range(0, 9) == 0 || GlobalData.isInBonusRound)
            {
                rubyObject.transform.localPosition = new Vector3(Random.Range(-2, 2), 0 , 0);
                return true;
            }
        }
        return false;
    }

    private bool IsToShowShield()
    {
        shieldCount++;
        // No random roll here: once the shared counter passes 15, the first platform reaching this
        // check gets a shield unless shield or power mode is active. Otherwise the counter keeps
        // climbing.
        if (shieldCount > 15 && !PlayerView.Instance.isInShieldMode && !PlayerView.Instance.isInPowerMode)
        {
            shieldCount = 0;
            shieldObject.transform.localPosition = new Vector3(Random.Range(-2, 2), 0, 0);
            return true;
        }
        return false;
    }

    private bool IsToShowPower()
    {
        if (powerObject) {
            powerCount++;
            if (powerCount > 15 && !PlayerView.Instance.isInShieldMode && !PlayerView.Instance.isInPowerMode && Random.Range(0, 9) == 0)
            {
                powerCount = 0;
                powerObject.transform.localPosition = new Vector3(Random.Range(-2, 2), 0, 0);
                return true;
            }
        }
        return false;
    }

    private bool IsToShowBlade()
    {
        if (bladeObject) {
            if (count > min && !PlayerView.Instance.isInPowerMode && Random.Range(0, 9) == 0)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsToShowLaser()
    {
        if (laserObject)
        {
            if ( count > min && !PlayerView.Instance.isInPowerMode && Random.Range(0, 9) == 0) 
            {
                return true;
            }
        }
        return false;
    }

    private bool IsToShowSpike()
    {
        if (spikeObject) {
            if (count > min && Random.Range(0, 9) == 0
                && !PlayerView.Instance.isInPowerMode)
            {
                return true;
            }
        }
        return false;
    }
}
