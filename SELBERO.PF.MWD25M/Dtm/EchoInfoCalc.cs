namespace SELBERO.PF.MWD25M.Dtm
{
    /// <summary>
    /// The echo information class holds the information for
    /// a single echo, added "calculation" values like max and min
    /// amplitude and info count
    /// </summary>
    public class EchoInfoCalc : EchoInfo
    {
        public float MaxAmplitude;
        public float MinAmplitude;
        public int EchoInfoCount;

        /// <summary>
        /// Starts a running aggregate: min and max equal the first amplitude and the count is 1.
        /// </summary>
        public EchoInfoCalc(EchoInfo info)
            : base(info)
        {
            MaxAmplitude = Amplitude;
            MinAmplitude = Amplitude;
            EchoInfoCount = 1;
        }

        /// <summary>
        /// Add a new echo info object to this instance.
        /// Update Count, Amplitude, Velocity and min/max if appropiate.
        /// </summary>
        /// <param name="echoinfo"></param>
        public void AddEchoInfo(EchoInfo echoinfo)
        {
            // Because of the else, a value that raises the max is never checked against the min.
            // Amplitude and velocity keep only the latest echo.
            EchoInfoCount++;
            if (echoinfo.Amplitude > MaxAmplitude)
            {
                MaxAmplitude = echoinfo.Amplitude;
            }
            else
                if (echoinfo.Amplitude < MinAmplitude)
                {
                    MinAmplitude = echoinfo.Amplitude;
                }
            Amplitude = echoinfo.Amplitude;
            Velocity = echoinfo.Velocity;
        }
    }
}
