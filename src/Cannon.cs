/*
 * Turns the cannon from a UI slider and casts a ray each frame to find the Enemy it points at. It
 * draws the beam with a LineRenderer. The three colour buttons damage that Enemy only if its type
 * matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cannon : MonoBehaviour
{
    private LineRenderer lr;

    /// <summary>
    /// Enemy under the beam as of the last Update; it is null when the ray hits nothing, so the
    /// Attack methods then do nothing.
    /// </summary>
    private Enemy e;

    public Slider turn;

    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    void Update()
    {
        // The slider value is truncated to int: 0 and 4 turn 8 degrees per second and 1 and 3 turn
        // 2, with opposite signs; any other value, such as 2, leaves the cannon still.
        switch ((int) turn.value)
        {
            case 0 :
                transform.RotateAround(transform.position, Vector3.forward, Time.deltaTime * 8);
                break;
            case 1 :
                transform.RotateAround(transform.position, Vector3.forward, Time.deltaTime * 2);
                break;
            case 3 :
                transform.RotateAround(transform.position, Vector3.forward, -Time.deltaTime * 2);
                break;
            case 4 :
                transform.RotateAround(transform.position, Vector3.forward, -Time.deltaTime * 8);
                break;
        }

        Vector3 start = transform.GetChild(0).position;

        lr.SetPosition(0, start);

        RaycastHit hit;

        // Only colliders on layer 8 within 25 units count; the return value is ignored and
        // hit.collider is checked instead.
        Physics.Raycast(transform.position, (transform.forward + transform.up) / 2, out hit, 25f, 1 << 8);

        if (hit.collider != null)
        {
            e = hit.collider.gameObject.GetComponent<Enemy>();

            lr.SetPosition(1, hit.point);

            float d = Vector3.Distance(start, hit.point);

            // The texture's x scale equals the beam length, for example 12.5 for a 12.5 unit beam.
            lr.material.mainTextureScale = new Vector2(d, 1f);
        }
        else
        {
            e = null;

            // Collapsing both ends onto one point hides the beam.
            lr.SetPosition(1, start);
        }
    }

    /// <summary>
    /// Enemy health starts at 1, so one 10 point hit kills a matching enemy.
    /// </summary>
    public void AttackBlue()
    {
        if (e != null && e.type == Enemy.Type.Blue)
        {
            e.takeDamage(10f);
        }
    }

    public void AttackOrange()
    {
        if (e != null && e.type == Enemy.Type.Orange)
        {
            e.takeDamage(10f);
        }
    }

    public void AttackPurple()
    {
        if (e != null && e.type == Enemy.Type.Purple)
        {
            e.takeDamage(10f);
        }
    }
}
