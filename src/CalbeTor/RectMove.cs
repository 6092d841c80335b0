/*
 * Horizontal snapping motion in 16.16 fixed point: x and x_aim hold pixels shifted left by 16.
 * XMoveMove follows a drag, XMoveUp picks the slot to snap to and XMoveUpdate eases x toward it
 * each frame.
 */
using UnityEngine;

namespace CalbeTor
{
    public class RectMove {
        const int SELECT_MAX = 650;

        public int x;//横坐标
        public int x_v;//横速度
        public int x_aim;
        public int x_step;
        int x_num_max;
        bool loop;

    
        public RectMove()
        {
            
        }


        public void XMoveSet(int num, int num_max, int step, bool isLoop)
        {
            x_step = step;
            x_num_max = num_max;
            // Multiplication binds before the shift. With step 1220 and num 0, the target is 0 and
            // x starts half a step (610 px) below it.
            x_aim = x_step * num << 16;
            loop = isLoop;
            if (x_aim >= x_step * x_num_max << 16)
            {
                x_aim = x_step * x_num_max << 16;
            }
            x = x_aim - (x_step << 15);
        }

        public void XMoveInto()
        {
            x = x_aim;
        }

        public void XMoveUpdate()
        {
            int derta = x_aim - x;
            // Caps the gap at 650 px per frame in fixed point, then closes a quarter of it: a 1220
            // px gap advances x by 162.5 px.
            if (derta > SELECT_MAX << 16)
            {
                derta = SELECT_MAX << 16;
            }
            if (derta < -(SELECT_MAX << 16))
            {
                derta = -(SELECT_MAX << 16);
            }
            x += derta >> 2;
        }

        public void XMoveUp()
        {
            int param = 1;

            // Moves the target one step when x is more than a seventh of a step from it (174 px
            // for 1220) or the last drag delta went past 10 px in that direction.
            if (x - x_aim > (x_step / 7) << 16 || x_v < -10)
            {
                x_aim += param * x_step << 16;
            }
            else
                if (x - x_aim < -((x_step / 7) << 16) || x_v > 10)
            {
                x_aim -= param * x_step << 16;
            }

            if (!loop)
            {
                if (x_aim > 0)
                {
                    x_aim = 0;
                }
                if (x_aim < -(x_num_max - 1) * x_step << 16)
                {
                    x_aim = -(x_num_max - 1) * x_step << 16;
                }
                
            }
            
            x_v = 0;
        }

        public void XMoveMove(int x_derta)
        {
            x_v = x_derta;
            x -= x_v << 16;
        }
    }
}
