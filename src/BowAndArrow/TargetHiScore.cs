/*
 * Sits on a child of a target. When an arrow's PointCollider enters it, it awards that arrow's
 * HighScoreHit bonus and shows 200 on the parent Target.
 */
using UnityEngine;

namespace BowAndArrow
{
    public class TargetHiScore : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name == "PointCollider")
            {
                other.transform.parent.GetComponent<Arrow>().HighScoreHit();
                transform.parent.GetComponent<Target>().Activate(200);
            }
        }
    }

}
