namespace AssemblyCSharp
{
    public class Reward
    {
        private RewardsOnField myRevard;

        public delegate void executed(AssemblyCSharp.Game.Player p);
        public  event executed IAmExecuted;
        private float position;

        //****************************************************************************************
        //***************************        Tulajdonságok    ************************************
        //****************************************************************************************
        public RewardsOnField MyRevard { get => myRevard; set => myRevard = value; }
        public float Position { get => position; set => position = value; }

        //****************************************************************************************
        //***********************************        Methódusok    *******************************
        //****************************************************************************************
        /// <summary>
        /// Reward konktruktor
        /// </summary>
        /// <param name="r">Revard egy enumerátor csak minek létrehozni ennek osztályt</param>
        /// <param name="p">Melyik pozícióján van a map-en</param>
        public Reward(RewardsOnField r, float p)
        {
            myRevard = r;
            position = p;
        }
        /// <summary>
        /// Mennyiben van ott egy hely
        /// </summary>
        /// <param name="pp">Aktuális pozició a map-en</param>
        /// <returns>Átléptemi a pozicíósát vagy sem</returns>
        public bool check(float pp)
        {
            if (pp >position) return true;
            return false;
        }
        /// <summary>
        /// Kiválasztott pozíión történő esemény
        /// </summary>
        /// <param name="p">Játékos</param>
        public void expire(AssemblyCSharp.Game.Player p)
        {
            IAmExecuted(p);
        }
    }
}
