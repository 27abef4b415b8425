using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float DestroyAfterThisTime = 5f;
    float Delta = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Delta += Time.deltaTime;
        // The check is strictly greater, so the object lives at least DestroyAfterThisTime seconds
        // of scaled time.
        if(Delta > DestroyAfterThisTime)
        {
            Destroy(gameObject);
        }
    }
}
