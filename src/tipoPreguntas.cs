namespace trivia
{
    /// <summary>
    /// Caracteristicas de cada una de las preguntas que tiene el juego.
    /// </summary>
    public class tipoPreguntas
    {
        /// <summary>
        /// Respuesta holds the correct answer.
        /// </summary>
        public string Pregunta,  Respuesta;
        public int Tipo, TipoResp;
        /// <param name="tipo">Tipo de la pregunta...noob, medio, o expert.</param>
        /// <param name="pregunta">la pregunta</param>
        /// <param name="respuesta">La respuesta correcta</param>
        /// <param name="tipoResp">Tipo de respuesta de entre cuatro tipos que tienen las respuestas falsas.</param>
        public tipoPreguntas(int tipo, string pregunta, string respuesta, int tipoResp)
        {
            Tipo = tipo;
            TipoResp = tipoResp;
            Pregunta = pregunta;
            Respuesta = respuesta;
            
        }
    }
}
