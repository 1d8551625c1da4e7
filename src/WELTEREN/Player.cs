/*
 * Serializable save record of score, currencies, tutorial and share progress, and equipped and
 * owned unit levels. PlayerInfo saves and loads its public properties by reflection. Most
 * properties simply wrap a field. Gold and Diamond keep their fields in Utils.Encode form, decode
 * on read, and on every write broadcast Msg_UpdateGoldDiamond with both current values, so
 * listeners hear of loads as well as spending.
 */
using System;
using UnityEngine;

namespace WELTEREN
{
    [Serializable]
    public class Player
    {
        private int bestScore;
        private int gold;
        private int diamond;
        private int finishTutorial;
        private int boughtIap;
        private int gameTime;
        private int shareTime;
        /// <summary>
        /// Strings start empty rather than null, because PlayerInfo's reflection only handles a
        /// property whose current value is a string or int.
        /// </summary>
        private string playerId = string.Empty;
        private string alias = string.Empty;
        /// <summary>
        /// Levels start at 1, matching the first row of each unit table, which LoadData indexes by
        /// level-1.
        /// </summary>
        private int drillLevel = 1;
        private int engineLevel = 1;
        private int fridgeLevel = 1;
        private int laserLevel = 1;
        private int ownDrillerLevel = 1;
        private int ownEngineLevel = 1;
        private int ownLaserLevel = 1;
        private int ownFridgeLevel = 1;
        private string lastShareDate = string.Empty;

        public string PlayerId
        {
            get { return playerId; }
            set { playerId = value; }
        }

        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        public int DrillLevel
        {
            get { return drillLevel; }
            set { drillLevel = value; }
        }

        public int EngineLevel
        {
            get { return engineLevel; }
            set { engineLevel = value; }
        }

        public int FridgeLevel
        {
            get { return fridgeLevel; }
            set { fridgeLevel = value; }
        }

        public int LaserLevel
        {
            get { return laserLevel; }
            set { laserLevel = value; }
        }

        public int OwnDrillerLevel
        {
            get { return ownDrillerLevel; }
            set { ownDrillerLevel = value; }
        }

        public int OwnEngineLevel
        {
            get { return ownEngineLevel; }
            set { ownEngineLevel = value; }
        }

        public int OwnLaserLevel
        {
            get { return ownLaserLevel; }
            set { ownLaserLevel = value; }
        }

        public int OwnFridgeLevel
        {
            get { return ownFridgeLevel; }
            set { ownFridgeLevel = value; }
        }

        public int BestScore
        {
            get { return bestScore; }
            set { bestScore = value; }
        }

        public int Gold
        {
            // Reads decode the stored field, so callers only ever see the plain number.
            get { return Utils.Decode(gold); }
            set
            {
                gold = Utils.Encode(value);
                // Both getters decode, so subscribers get plain numbers; the message fires even
                // when the value is unchanged.
                Messenger<int, int>.Broadcast(Constant.Msg_UpdateGoldDiamond, Gold, Diamond);
            }
        }

        public int Diamond
        {
            get { return Utils.Decode(diamond); }
            set
            {
                diamond = Utils.Encode(value);
                Messenger<int, int>.Broadcast(Constant.Msg_UpdateGoldDiamond, Gold, Diamond);
            }
        }

        public int FinishTutorial
        {
            get { return finishTutorial; }
            set { finishTutorial = value; }
        }

        public int BoughtIap
        {
            get { return boughtIap; }
            set { boughtIap = value; }
        }

        public int GameTime
        {
            get { return gameTime; }
            set { gameTime = value; }
        }

        public string LastShareDate
        {
            get { return lastShareDate; }
            set { lastShareDate = value; }
        }

        public int ShareTime
        {
            get { return shareTime; }
            set { shareTime = value; }
        }
    }
}
