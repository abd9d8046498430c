/*
 * Spawns bananas on a timer. StepTime counts down timeToNextBanana; when it reaches zero,
 * CreateBanana fills a new Banana with a random lifetime, speed, position, direction and carried
 * skill, hands it to the view generator and then to the map, and the timer is redrawn. Each range
 * is either a two-element array or a Vector2 whose x and y hold the lower and upper bound, and
 * every draw uses UnityEngine.Random.Range. Setting DoBanana to false pauses the countdown.
 */
using System;
using System.Collections.Generic;
using static AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    public class BananaGenerator
    {

        /// <summary>
        /// Turns on file logging of every spawn step; totalTime and bananaCount are updated only
        /// while it is on.
        /// </summary>
        bool debugmode;

        int bananaCount = 0;

        float totalTime = 0;

        // minimum timeBetween [0] a 2 uj banan megjelenese kozt
        // maximumtimeBetween [1] a 2 uj banan megjelenese kozt
        float[] timeBetweenBananas;

        float timeToNextBanana;

        /// <summary>
        /// Names picked by SetEasterEgg; any name outside its four cases yields a Stun.
        /// </summary>
        string[] bananaTypes = { "ChewingGum", "Hobble", "Hulk", "Bomb" };

        private bool doBanana = true;

        Map myMap;

        //Banan ujragyartason atadando parameterek
        // minimum elethossz[0], maximum elethossz[1]
        float[] timeToDieBanana;
        float sizeBanana;
        // minimum sebesseg [0], maximum sebesseg [1]
        float[] speedBanana;

        /// <summary>
        /// positionBanana is scratch space overwritten on each spawn. Vector2 is a struct, so each
        /// banana receives its own copy.
        /// </summary>
        UnityEngine.Vector2 positionBanana, minPositionBanana, maxPositionBanana;
        /// <summary>
        /// moveDirectionBananaX holds the range for the direction's x component in its x and y, and
        /// moveDirectionBananaY does the same for the y component. moveDirectionBanana is scratch
        /// space like positionBanana.
        /// </summary>
        UnityEngine.Vector2 moveDirectionBanana, moveDirectionBananaX, moveDirectionBananaY;

        ViewBananaGenerator bananaViewGenerator;

        static Dictionary<string, int> ch;

        public BananaGenerator(Map m)
        {
            timeBetweenBananas = new float[2];
            timeBetweenBananas[0] = 5;
            timeBetweenBananas[1] = 10;

            // Delays the first spawn by 5 to 10 seconds; the float overload of Range includes both
            // bounds.
            timeToNextBanana = UnityEngine.Random.Range(timeBetweenBananas[0], timeBetweenBananas[1]);

            myMap = m;

            sizeBanana = 1;
            timeToDieBanana = new float[2];
            timeToDieBanana[0] = 1; timeToDieBanana[1] = 10;
            speedBanana = new float[2];
            // The bounds are equal, so every banana moves at speed 2 unless SpeedBanana is
            // replaced.
            speedBanana[0] = 2; speedBanana[1] = 2;
            positionBanana = new UnityEngine.Vector2(0, 30);
            minPositionBanana = new UnityEngine.Vector2(0, 0);
            maxPositionBanana = new UnityEngine.Vector2(300, 300);
            moveDirectionBanana = new UnityEngine.Vector2(1, 1);
            moveDirectionBananaX = new UnityEngine.Vector2(1, 1);
            moveDirectionBananaY = new UnityEngine.Vector2(1, 1);

            bananaViewGenerator = new ViewBananaGenerator();
        }

        /// <summary>
        /// The getters hand out the live arrays, so writing to an element changes the next draw.
        /// </summary>
        public float[] TimeBetweenBananas
        {
            get { return timeBetweenBananas; }
            set { timeBetweenBananas = value; }
        }
        public string[] BananaTypes
        {
            get { return bananaTypes; }
            set { bananaTypes = value; }
        }

        public bool DoBanana
        {
            get { return doBanana; }
            set { doBanana = value; }
        }

        public float[] TimeToDieBanana
        {
            get { return timeToDieBanana; }
            set { timeToDieBanana = value; }
        }
        public float SizeBanana
        {
            get { return sizeBanana; }
            set { sizeBanana = value; }
        }
        public float[] SpeedBanana
        {
            get { return speedBanana; }
            set { speedBanana = value; }
        }

        public UnityEngine.Vector2 MinPositionBanana
        {
            get { return minPositionBanana; }
            set { minPositionBanana = value; }
        }
        public UnityEngine.Vector2 MaxPositionBanana
        {
            get { return maxPositionBanana; }
            set { maxPositionBanana = value; }
        }
        public UnityEngine.Vector2 MoveDirectionBananaX
        {
            get { return moveDirectionBananaX; }
            set { moveDirectionBananaX = value; }
        }
        public UnityEngine.Vector2 MoveDirectionBananaY
        {
            get { return moveDirectionBananaY; }
            set { moveDirectionBananaY = value; }
        }

        private void CreateBanana()
        {
            Banana banana = new Banana();

            // Lifetime is drawn from timeToDieBanana, 1 to 10 seconds by default.
            banana.TimeToDie = UnityEngine.Random.Range(this.timeToDieBanana[0], this.timeToDieBanana[1]);
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "TimeToDie: " + banana.TimeToDie); ;
            }

            banana.Size = this.sizeBanana;
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "Size: " + banana.Size);
            }

            banana.Speed = UnityEngine.Random.Range(this.speedBanana[0], this.speedBanana[1]);
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "Speed: " + banana.Speed);
            }

            // Draws each coordinate independently, giving a spot within the rectangle spanned by
            // the min and max positions, 0 to 300 on both axes by default.
            this.positionBanana.x = UnityEngine.Random.Range(this.minPositionBanana.x, this.maxPositionBanana.x);
            this.positionBanana.y = UnityEngine.Random.Range(this.minPositionBanana.y, this.maxPositionBanana.y);
            banana.Position = this.positionBanana;
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "Position: " + banana.Position);
            }

            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "MoveDirection: " + this.moveDirectionBanana);
                Log.logToFile("BananaGenerator", "moveDirectionBananaX: " + this.moveDirectionBananaX);
                Log.logToFile("BananaGenerator", "moveDirectionBananaY: " + this.moveDirectionBananaY);
            }
            this.moveDirectionBanana.x = UnityEngine.Random.Range(this.moveDirectionBananaX.x, this.moveDirectionBananaX.y);
            this.moveDirectionBanana.y = UnityEngine.Random.Range(this.moveDirectionBananaY.x, this.moveDirectionBananaY.y);
            float sizeOfMyMove = Distance(new UnityEngine.Vector2(0, 0), moveDirectionBanana);
            // Normalises the direction to unit length so Speed alone sets the pace. The default
            // (1, 1) has length about 1.414 and becomes about (0.707, 0.707). If both components
            // are drawn as 0, the length is 0 and float division gives NaN components.
            this.moveDirectionBanana = new UnityEngine.Vector2(this.moveDirectionBanana.x / sizeOfMyMove, this.moveDirectionBanana.y / sizeOfMyMove);
            banana.MoveDirection = this.moveDirectionBanana;
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "sizeOfMyMove: " + sizeOfMyMove);
                Log.logToFile("BananaGenerator", "MoveDirection: " + banana.MoveDirection);
            }

            banana.EasterEgg = SetEasterEgg();
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "SetEasterEgg: " + banana.EasterEgg);
            }

            // The view is created before the banana is handed to the map.
            this.bananaViewGenerator.CreateBananasView(banana);



            myMap.SetBanana(banana);
            if (debugmode)
            {
                Log.logToFile("BananaGenerator", "");
            }
        }
        
        private SkillBase SetEasterEgg()
        {

            // The int overload of Range excludes its upper bound, so every index of bananaTypes
            // can be picked.
            int ranEasterEggElem = UnityEngine.Random.Range(0, this.bananaTypes.Length);

            switch (bananaTypes[ranEasterEggElem])
            {
                case "ChewingGum":
                    return new ChewingGum();

                case "Hobble":
                    return new Hobble();

                case "Hulk":
                    return new Hulk();

                case "Bomb":
                    return new Bomb();

                default:
                    return new Stun();

            }

        }

        /// <summary>
        /// Euclidean distance between two points, used here to measure the direction's length.
        /// </summary>
        private float Distance(UnityEngine.Vector2 x1, UnityEngine.Vector2 x2)
        {

            return (float)Math.Sqrt(Math.Pow(x1.x - x2.x, 2) + Math.Pow(x1.y - x2.y, 2));

        }

        public void StepTime(float dt)
        {
            if (doBanana)
            {
                // dt is subtracted only while DoBanana is true, so pausing keeps the remaining
                // time.
                timeToNextBanana -= dt;

                if (debugmode)
                {
                    totalTime += dt;
                    Log.logToFile("BananaGenerator", "Hátralevő idő a következő banánig: " + this.timeToNextBanana);
                }

                // At most one banana spawns per call. Any time beyond zero is discarded when the
                // timer is redrawn, so a large dt does not produce a burst.
                if (timeToNextBanana <= 0)
                {
                    if (debugmode)
                    {
                        Log.logToFile("BananaGenerator", "Hátralevő idő a következő banánig: " + this.timeToNextBanana); ;
                        Log.logToFile("BananaGenerator", "");
                    }
                    CreateBanana();

                    if (debugmode)
                    {
                        bananaCount++;

                        Log.logToFile("BananaGenerator", "A banán kreálás időpontja: " + this.totalTime);
                        Log.logToFile("BananaGenerator", "" + this.bananaCount);

                        Log.logToFile("BananaGenerator", "Banán kreálása vége");
                    }
                    // Redraws between timeBetweenBananas[0] and [1], 5 to 10 seconds by default.
                    timeToNextBanana = UnityEngine.Random.Range(timeBetweenBananas[0], timeBetweenBananas[1]);
                    if (debugmode)
                    {
                        Log.logToFile("BananaGenerator", "Hátralevő idő a következő banánig: " + this.timeToNextBanana);
                    }
                }
            }

        }
    }
}
