namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Authorization
{
    public class CMD_GET_SEED_ANSWER
    {
        public byte[] PseudoRandomNamber { get; }
        public byte RequestCounter { get; }
        /// <summary>
        /// The last byte is the request counter and every byte before it is the pseudo-random
        /// number. A one-byte reply gives an empty number, and an empty buffer throws.
        /// </summary>
        public CMD_GET_SEED_ANSWER(Memory<byte> raw) {
            RequestCounter = raw.Span[raw.Length - 1];
            //В случае если сервер авторизации не используется в качестве наполнения поля ПСЧ запрашивается нулевое значение.
            PseudoRandomNamber = raw.Slice(0, raw.Length - 1).ToArray();
        }
    }
}
