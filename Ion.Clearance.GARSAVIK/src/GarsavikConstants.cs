namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// Constantes usadas pelo módulo de comunicação com GARSAVIK.
    /// </summary>
    internal static class GarsavikConstants
    {
        /// <summary>
        /// Segmento de 10 minutos.
        /// </summary>
        public const double SEGMENT_MINUTES = 10;
    }
}
