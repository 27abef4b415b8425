using UnityEngine;

public class WeightedRandomGenerator : MonoBehaviour
{
    public float startingStandardDeviation = 1f; // Controls the spread around the mean
    public float endingStandardDeviation = 5f; // Controls the spread around the mean

    public int dataSize = 1000;
    /// <summary>
    /// Returns a value in [min, max] and needs min &lt;= max and a nonzero totalSlots. The mean
    /// slides from min toward max as currentSlot nears totalSlots. For example, 1..10 at slot 3 of
    /// 6 gives mean 5.5 and deviation 3.
    /// </summary>
    public int GetWeightedRandom(int min, int max, int currentSlot, int totalSlots)
    {
        // Calculate the time-dependent mean and standard deviation
        float mean = Mathf.Lerp(min, max, (float)currentSlot / totalSlots);
        float standardDeviation = Mathf.Lerp(startingStandardDeviation, endingStandardDeviation, (float)currentSlot / totalSlots);

        // Define the range of values
        float[] probabilities = new float[max - min + 1];
        float totalWeight = 0;

        for (int i = min; i <= max; i++)
        {
            // Calculate the normal distribution weight for this value
            float exponent = -(Mathf.Pow(i - mean, 2) / (2 * Mathf.Pow(standardDeviation, 2)));
            // The constant factor cancels in the normalisation below, so only the relative weights
            // matter.
            float weight = (1 / (standardDeviation * Mathf.Sqrt(2 * Mathf.PI))) * Mathf.Exp(exponent);
            probabilities[i - min] = weight;
            totalWeight += weight;
        }

        // Normalize probabilities to match the dataSize
        for (int i = 0; i < probabilities.Length; i++)
        {
            probabilities[i] = (probabilities[i] / totalWeight) * dataSize; // Scale to dataSize
        }

        // Generate a random number within the dataset size
        int randomNum = Random.Range(0, dataSize);
        int cumulativeWeight = 0;

        // Determine which value corresponds to the random number based on the cumulative distribution
        for (int i = 0; i < probabilities.Length; i++)
        {
            // Rounding each bucket can leave the sum short of dataSize. Three buckets of 333.33
            // reach only 999, so a roll of 999 falls through to min.
            cumulativeWeight += Mathf.RoundToInt(probabilities[i]);
            if (randomNum < cumulativeWeight)
            {
                return i + min;
            }
        }

        return min; // Fallback when rounding leaves the random number uncovered
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            int rolls = 6; // Example: rolls representing time steps
            string data = "Weighted Random Values: ";
            for (int i = 0; i < rolls; i++)
            {
                data += GetWeightedRandom(1, 10, i, rolls) + " ";
            }
            Debug.Log(data);
        }
    }
}
