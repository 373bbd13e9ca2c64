// Stand-in for URandom, a dice-rolling random library: rolls dice from a seeded System.Random.
namespace URandom
{
    public class UnityRandom
    {
        System.Random rng;

        public UnityRandom(int seed) { rng = new System.Random(seed); }

        public DiceRoll RollDice(int count, DiceRoll.DiceType type)
        {
            var roll = new DiceRoll { result = new int[count] };
            for (int i = 0; i < count; i++) roll.result[i] = rng.Next(1, (int)type + 1);
            return roll;
        }
    }

    public class DiceRoll
    {
        public enum DiceType { D3 = 3, D1000 = 1000 }

        public int[] result;
    }
}
