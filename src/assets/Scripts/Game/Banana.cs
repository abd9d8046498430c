/*
 * Models one moving pickup with a lifetime. StepTime moves it along MoveDirection scaled by Speed
 * and counts down TimeToDie, expiring it at zero; once expired, it no longer moves. AmIGetIt tests
 * a point against its square area, and EasterEgg holds the skill it carries.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp.Game
{
    public class Banana
    {

        bool expired = false;

        float timeToDie = 3;

        float size = 5;

        float speed = 1;

        Vector2 position = new Vector2(0, 100);

        Vector2 moveDirection = new Vector2(20, 20);

        SkillBase easterEgg = new SkillBase();

        public Banana()
        {

        }

        public float TimeToDie
        {
            get { return timeToDie; }
            set { timeToDie = value; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { this.position = value; }
        }

        public Vector2 MoveDirection
        {
            get { return moveDirection; }
            set { moveDirection = value; }
        }

        public SkillBase EasterEgg
        {
            get { return easterEgg; }
            set { easterEgg = value; }
        }

        /// <summary>
        /// Tests an open square of side size centred on position. With size 5 at (0, 100), x must
        /// lie strictly between -2.5 and 2.5, and y strictly between 97.5 and 102.5.
        /// </summary>
        public bool AmIGetIt(Vector2 catchPosition)
        {
            if (catchPosition.x > position.x - size / 2 && catchPosition.x < position.x + size / 2 && (catchPosition.y) < position.y + size / 2 && catchPosition.y > position.y - size / 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Expire()
        {
            expired = true;
        }

        public Boolean IsExpired()
        {
            return expired;
        }

        public void StepTime(float dt)
        {
            if (!expired)
            {
                timeToDie -= dt;
                // The step is direction times speed times dt: direction (20, 20) at speed 1 over
                // 0.5 seconds moves (10, 10).
                Vector2 diff = new Vector2(moveDirection.x * speed * dt, moveDirection.y * speed * dt);

                position += diff;

                if (timeToDie <= 0)
                {
                    expired = true;
                }
            }
        }
    }
}
