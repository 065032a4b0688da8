/*
 * Holds the values of one level target in seven private fields, each exposed through a plain
 * get/set property. Nothing here computes or checks values; callers set and read them directly.
 */
namespace Happy_BuYu.Miner
{
    public class BY_MinerTargetFish
    {
        private const string TAG = "BY_MinerTargetFish ";
        private int id;
        private int number;
        private string headCode;
        private int targetType;
        private int targetTotalCount;
        private int haveTargetCount;
        private bool isPlayCountAni;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public int Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }

        public string HeadCode
        {
            get
            {
                return this.headCode;
            }
            set
            {
                this.headCode = value;
            }
        }

        public int TargetType
        {
            get
            {
                return this.targetType;
            }
            set
            {
                this.targetType = value;
            }
        }

        public int TargetTotalCount
        {
            get
            {
                return this.targetTotalCount;
            }
            set
            {
                this.targetTotalCount = value;
            }
        }

        /// <summary>
        /// Nothing ties this to TargetTotalCount, so callers have to keep the collected count
        /// within the total themselves.
        /// </summary>
        public int HaveTargetCount
        {
            get
            {
                return this.haveTargetCount;
            }
            set
            {
                this.haveTargetCount = value;
            }
        }

        /// <summary>
        /// A plain flag with no behaviour of its own; it stays false until a caller sets it.
        /// </summary>
        public bool IsPlayCountAni
        {
            get
            {
                return this.isPlayCountAni;
            }
            set
            {
                this.isPlayCountAni = value;
            }
        }
    }
}
