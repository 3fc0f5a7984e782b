/*
 * Walks the object back and forth with iTween: each linear move to destPoint lasts time seconds,
 * then reverseAnim turns it 180 degrees and starts the walk back.
 */
using UnityEngine;

public class MovePopulation : MonoBehaviour 
{
    public GameObject destPoint;

    private Vector3 iniPos;
    private float currentAngle;
    void Start()
    {
        animatePopulation();
        currentAngle = transform.gameObject.transform.eulerAngles.y;
    }

    void animatePopulation()
    {
        iniPos = transform.gameObject.transform.position;
        iTween.MoveTo(gameObject, iTween.Hash("position", destPoint.transform.position, "easeType", iTween.EaseType.linear, "time", time, "onComplete", "reverseAnim", "oncompletetarget", gameObject));
    }

    void reverseAnim()
    {
        currentAngle += 180;
        transform.gameObject.transform.rotation = Quaternion.Euler(0, currentAngle, 0);
        // destPoint itself is moved to where the last walk began, so the two ends keep swapping.
        destPoint.transform.position = iniPos;
        animatePopulation();
    }

    public float time;
}
