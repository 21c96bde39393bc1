/// <summary>
/// Shuffles an array in place (Fisher-Yates) and returns it.
/// </summary>
public static class RandomExtensions
{
    public static T[] Shuffle<T>(this System.Random random, T[] array)
    {
        for (var i = array.Length - 1; i > 0; i--)
        {
            var j = random.Next(i + 1);
            (array[i], array[j]) = (array[j], array[i]);
        }

        return array;
    }
}
