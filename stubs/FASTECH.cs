/*
 * Stand-in for the host program's FASTECH library: the servo drive's parameter image and the step
 * drive's firmware version, as the MotorDB classes use them.
 */
namespace FASTECH
{
    /// <summary>
    /// A servo drive's parameter image: a drive block, a motor block and an encoder block of
    /// 16-bit words, 84 words in all.
    /// </summary>
    public class SERVO_MOTOR_DB
    {
        public const int SERVO_PARAM_SIZE = 30;
        public const int MOTOR_PARAM_SIZE = 20;

        public byte[] Buffer = new byte[84 * 2];
    }

    public struct STEP_VERSION
    {
        public byte Version0;
        public byte Version1;
        public byte Version2;
    }
}
