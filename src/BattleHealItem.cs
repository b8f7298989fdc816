using UnityEngine;

/// <summary>
/// 特效Item
/// </summary>
public class BattleHealItem : MonoBehaviour
{

    /// <summary>
    /// 是否使用力
    /// </summary>
    private bool isForce = false;


    /// <summary>
    /// 物理
    /// </summary>
    protected Rigidbody healRigidbody;

    /// <summary>
    /// Cached lookup. The object needs a Rigidbody, since none is required by attribute.
    /// </summary>
    public Rigidbody _Rigidbody
    {
        get
        {
            if (healRigidbody == null)
            {
                healRigidbody = GetComponent<Rigidbody>();
            }

            return healRigidbody;
        }
    }


    // Use this for initialization
    void Start()
    {
        isForce = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // The flag set in Start makes the push happen once, on the first physics step after Start.
        if (isForce)
        {
            isForce = false;

            // x and z are each -5 or +5 at random and y is 8, giving pushes such as (-5, 8, 5).
            _Rigidbody.AddForce(new Vector3(5 * (UnityEngine.Random.value > 0.5 ? -1 : 1), 8, 5 * (UnityEngine.Random.value > 0.5 ? -1 : 1)), ForceMode.Impulse);
        }
    }
}
