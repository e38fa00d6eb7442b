/*
 * Moves a figure through a repeating cycle of legs driven by the integer state. In state 1 it
 * raycasts forward against mask, walks to the hit point on the ground plane and remembers the hit
 * object's parent as arrow. In state 3 it walks to four units in front of arrow, then faces that
 * arrow's ArrowRotation angle and returns to state 1. An endMarker of (-1,-1,-1) means no leg is
 * in progress: Update plans a leg when it sees that value and otherwise advances along the current
 * one. States 0 and 4 stop the walking.
 */
using UnityEngine;

public class PeopleMovement : MonoBehaviour
{
    public float speed = 1.0f;

    #region REGULAR Variables
    public LayerMask mask;
    public Vector3 startMarker;
    public Vector3 endMarker;
    public int state;

    private float startTime;
    private float journeyLength;
    private GameObject arrow;

    private Vector3 _lastPosition;
    private bool _hasChange;
    private Transform _transform;

    #endregion

    #region MONOBEHAVIOR METHODS

    private void Start()
    {
        // Starting from the no-leg value makes the first Update plan a leg.
        endMarker = new Vector3(-1.0f, -1.0f, -1.0f);
        _transform = transform;
    }

    private void Update()
    {
        if (endMarker == new Vector3(-1.0f, -1.0f, -1.0f)) {
            if (state == 1)
            {
                RaycastHit hit;

                if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, mask))
                {
                    startMarker = new Vector3(transform.position.x, 0, transform.position.z);
                    endMarker = new Vector3(hit.point.x, 0, hit.point.z);
                    startTime = Time.time;
                    journeyLength = Vector3.Distance(startMarker, endMarker);
                    arrow = hit.transform.parent.gameObject;
                }
            }
            else if (state == 2 || state==3)
            {
                // State 2 is raised to 3 so that arriving ends the cycle, and arrow must already
                // be set by an earlier state 1 hit.
                state = 3;
                startMarker = new Vector3(transform.position.x, 0, transform.position.z);
                endMarker = arrow.transform.position + arrow.transform.forward*4;
                endMarker.y = 0;
                startTime = Time.time;
                journeyLength = Vector3.Distance(startMarker, endMarker);
                transform.LookAt(endMarker);
            }
        }
        else
        {
            if (state!=4 && state != 0)
            {
                // The fraction is distance covered at speed over the leg length; with speed 1 and
                // a length of 5, after 2.5 seconds the fraction is 0.5, giving the midpoint.
                float distCovered = (Time.time - startTime)*speed;
                float fracJourney = distCovered/journeyLength;
                transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);

                if (fracJourney >= 1.0)
                {
                    endMarker = new Vector3(-1.0f, -1.0f, -1.0f);
                    if (state == 1)
                    {
                        state=2;
                    } else if (state == 2)
                    {
                        state = 3;
                    }
                    else if (state == 3)
                    {
                        transform.eulerAngles = new Vector3(0, arrow.GetComponent<ArrowRotation>().RotAngle(), 0);
                        state = 1;
                    }
                }
            }
        }
        // This records whether the figure moved this frame, which OnTriggerStay reads.
        if (_transform.position != _lastPosition)
        {
            _lastPosition = _transform.position;
            _hasChange = true;
        }
        else
            _hasChange = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "ArrowSignMesh")
        {
            // Standing still inside an arrow sign's trigger drops the current leg and sets state
            // 2, so the next Update walks four units past the arrow.
            if (_hasChange == false && state != 4 && state != 0)
            {
                endMarker = new Vector3(-1.0f, -1.0f, -1.0f);
                state = 2;
            }
        }
    }

    #endregion
}
