/*
 * Defines a fixed schedule of free gifts, each pairing a time threshold with a point reward, and a
 * lookup that returns the first gift whose threshold is past a given time. The constructor
 * multiplies its time argument by 60, so each entry is written in one unit and stored at sixty
 * times that value. NextFreeGift scans List from the front, so it depends on the entries being in
 * ascending time order. Once the argument reaches the last threshold, it returns a sentinel that
 * callers recognise by its non-positive Time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cores.Datas
{
    public class FreeGift
    {
        private int time;
        private int point;

        public FreeGift(int _time, int _point)
        {
            // The stored value is the argument times 60: new FreeGift(4, 200) holds Time 240.
            this.time = _time * 60;
            this.point = _point;
        }

        public int Time { get { return time; } }
        public int Point { get { return point; } }

        /// <summary>
        /// Kept in ascending time order, which NextFreeGift relies on; the last threshold is 300 *
        /// 60 = 18000.
        /// </summary>
        public static List<FreeGift> List = new List<FreeGift>
        {
            new FreeGift(1, 250),
            new FreeGift(2, 250),
            new FreeGift(4, 200),
            new FreeGift(8, 200),
            new FreeGift(12, 100),
            new FreeGift(16, 100),
            new FreeGift(20, 100),
            new FreeGift(25, 100),
            new FreeGift(30, 100),
            new FreeGift(35, 100),
            new FreeGift(40, 100),
            new FreeGift(45, 100),
            new FreeGift(50, 100),
            new FreeGift(55, 100),
            new FreeGift(60, 100),
            new FreeGift(65, 75),
            new FreeGift(70, 75),
            new FreeGift(75, 75),
            new FreeGift(80, 75),
            new FreeGift(85, 75),
            new FreeGift(90, 75),
            new FreeGift(95, 75),
            new FreeGift(100, 75),
            new FreeGift(105, 75),
            new FreeGift(110, 75),
            new FreeGift(115, 75),
            new FreeGift(120, 75),
            new FreeGift(125, 50),
            new FreeGift(130, 50),
            new FreeGift(135, 50),
            new FreeGift(140, 50),
            new FreeGift(145, 50),
            new FreeGift(150, 50),
            new FreeGift(160, 50),
            new FreeGift(170, 50),
            new FreeGift(180, 50),
            new FreeGift(190, 50),
            new FreeGift(200, 50),
            new FreeGift(210, 50),
            new FreeGift(220, 50),
            new FreeGift(230, 50),
            new FreeGift(240, 50),
            new FreeGift(250, 50),
            new FreeGift(260, 50),
            new FreeGift(270, 50),
            new FreeGift(280, 50),
            new FreeGift(290, 50),
            new FreeGift(300, 50),
        };

        public static FreeGift NextFreeGift(int _lastFreeGift)
        {
            foreach (FreeGift item in FreeGift.List)
            {
                // The comparison is strict, so a time equal to a threshold moves on to the next
                // entry: with 240, the 240 entry is skipped and the 480 entry (200 points) is
                // returned.
                if (item.time > _lastFreeGift)
                {
                    return item;
                }
            }
            // With any argument of 18000 or more, this sentinel has Time -60 and Point 0, and the
            // notification code treats a Time that is not above 0 as no gift left.
            return new FreeGift(-1, 0);
        }
    }
}
