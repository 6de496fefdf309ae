using System;
using UnityEngine;

[Serializable]
class StarReward {

    public int bonusStars;

    /// <summary>
    /// Creates an instance of StarReward from a JSON string.
    /// </summary>
    /// <param name="jsonString">This is a string object written in JSON format.</param>
    public static StarReward CreateFromJSON(string jsonString) {
        // JsonUtility fills only public serializable fields; a missing bonusStars key leaves it 0.
        return JsonUtility.FromJson<StarReward>(jsonString);
    }
}
