/*
 * Converts seats between client numbering, where the local player is seat 1, and server numbering
 * from 0 to max minus 1. It steps one seat at a time around the table from the local player's
 * server seat, m_iTableNumExtra, and wraps at GetMaxPlayerNum. Both methods read GDUtil.myPlay and
 * GDUtil.tableItem, so those must be initialised for the loaded scene.
 */
using UnityEngine;
using System;
using PokerCommon;
using PokerCommon.Model.GlobalData;
using PokerUtil;

namespace PokerCommon.Util
{
    public class DealPlayerDataUtil
    {
        // 客户端座位号转换为服务器座位号
        public static int CChangeS(int iClientSeat)
        {
            // The local player's server seat, which client seat 1 maps to.
            int iServerSeat = GDUtil.myPlay.m_iTableNumExtra;
            int iChange = iClientSeat - 1;             // 当前服务器座位号在客户端占用的位置号

            if (iChange == 0)
            {
                return iServerSeat;
            }
            else if (iChange > 0)
            {
                // Example with 4 seats and local server seat 2: client 3 gives iChange 2, stepping
                // to 3 and then wrapping 4 to 0, so it returns 0.
                for (int i = 0; i < iChange; i++)
                {
                    iServerSeat++;
                    if (iServerSeat == GDUtil.tableItem.GetMaxPlayerNum())
                    {
                        iServerSeat = 0;
                    }
                }
                return iServerSeat;
            }
            else
            {
                // Example with local server seat 2: client 0 gives iChange -1 and returns 1.
                for (int i = 0; i < Math.Abs(iChange); i++)
                {
                    iServerSeat--;
                    // Backward wrap triggers on going below 0, so seat 0 itself can be
                    // returned on this path.
                    if (iServerSeat < 0)
                    {
                        iServerSeat = GDUtil.tableItem.GetMaxPlayerNum() - 1;
                    }
                }
                return iServerSeat;
            }
        }

        //  服务器座位号转换为客户端座位号
        public static int SChangeC(int iServerSeat)
        {
            int iMySeat = GDUtil.myPlay.m_iTableNumExtra;
            int iChange = iMySeat - 1;             // iChange>0服务器座位号）/<0座位号（客户）

            if (iMySeat == iServerSeat)
            {
                // The local player always shows as client seat 1.
                return 1;
            }
            else if (iChange > 0)                  // 主角在客户座位号大于1
            {
                // Example with 4 seats and local seat 2: server 0 steps down once to -1, wraps to
                // 3 and returns 3, matching CChangeS(3) = 0.
                for (int i = 0; i < iChange; i++)
                {
                    iServerSeat--;
                    if (iServerSeat < 0)
                    {
                        iServerSeat = GDUtil.tableItem.GetMaxPlayerNum() - 1;
                    }
                }

                return iServerSeat;
            }
            else                                   // 主角在客户座位号小于1
            {
                // When the local server seat is 1, iChange is 0, so the loop does nothing and the
                // server seat is returned unchanged.
                for (int i = 0; i < Math.Abs(iChange); i++)
                { 
                    iServerSeat++;
                    if (iServerSeat == GDUtil.tableItem.GetMaxPlayerNum())
                    {
                        iServerSeat = 0;
                    }
                }

                return iServerSeat;
            }
        }
    }
}
