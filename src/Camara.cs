/*
 * Drives the board camera and sets the value of each tile. valorCasilla picks a random star value,
 * builds a 16-entry value table, and gives values to groups of tiles based on the wheel angle in
 * GameTrivia.partida.ruletaGiro. mueve, vuelve and vuelveFin each take one easing step toward a
 * target, either the current player's tile or a fixed map view. They must be called repeatedly to
 * finish a move. They read and write GameTrivia.camara rather than this instance's fields.
 */
using System;
using Microsoft.Xna.Framework;

namespace trivia
{
    /// <summary>
    /// Contiene la posicion y rotacion de la camara y los metodos para ir a cada casilla.
    /// </summary>
    public class Camara
    {
        /// <summary>
        /// Starting camera pose. mueve later sets rotation X to -3.2, and vuelve and vuelveFin set
        /// the rotation back to -3.9 and 0.8.
        /// </summary>
        public Vector3 viewPosition = new Vector3(-131.82f, 224.99f, 135.06f);
        public Vector3 viewRotation = new Vector3(-3.9f, 0.99f, 0f);


        #region metodos

        /// <summary>
        /// Modelo para mover la ruleta a la casilla valor.
        /// </summary>
        public void valorCasilla()
        {
            // A new Random on each call.
            Random r = new Random();
            // Next(0,5) returns 0 to 4. Cases 0, 1 and 2 give 4, 3 and 10, while both 3 and 4 fall
            // to default, so the star value is 5 with probability 2/5.
            int casillaEstrella=r.Next(0,5);
            int estrella;
            switch (casillaEstrella)
            {
                case 0:
                    estrella = 4;
                    break;
                case 1:
                    estrella = 3;
                    break;
                case 2:
                    estrella = 10;
                    break;
                
                default:
                    estrella = 5;
                    break;
            }
            if (estrella == 0) //si sale estrella terminas el turno y pierdes.
            {
                GameTrivia.partida.estado = 0;
            }
            
            // Index 0 is unused. Entries 1-8 and 9-16 hold the same sequence, so reading from
            // 1+aux up to 8+aux, with aux at most 7, reaches index 15 at most and yields a rotated
            // copy of the eight wheel values.
            int[] valores = new int[17];
            valores[1] = 7;
            valores[2] = 10;
            valores[3] = 5;
            valores[4] = 4;
            valores[5] = 5;
            valores[6] = 3;
            valores[7] = estrella;
            valores[8] = 5;
            valores[9] = 7;
            valores[10] = 10;
            valores[11] = 5;
            valores[12] = 4;
            valores[13] = 5;
            valores[14] = 3;
            valores[15] = estrella;
            valores[16] = 5;
             
            // posiciona la ruleta en cada valor de las casillas en "modo uno"
            int aux=0;
            // The float angle is truncated to int, and only exact multiples of 45 match a case.
            // Both 0 and 360 give aux 0, as does any angle with no case; for example, 90 gives aux
            // 2.
            switch ((int)GameTrivia.partida.ruletaGiro)
            { 
                
                case 360:
                    aux = 0;
                    break;
                case 45:
                    aux = 1;
                    break;
                case 90:
                    aux = 2;
                    break;
                case 135:
                    aux = 3;
                    break;
                case 180:
                    aux= 4;
                    break;
                case 225:
                    aux = 5;
                    break;
                case 270:
                    aux = 6;
                    break;
                case 315:
                    aux = 7;
                    break;
                case 0:
                    aux = 0;
                    break;
 }

            //posiciona la ruleta en cada valor de las casillas en "modo dos"
            for (int i = 38; i <= 40; i++)
            {
                // Tiles 38-40 and 1-2 form one group that takes the first value; with aux 2 they
                // get valores[3] = 5. Each later group of five tiles takes the next entry, so
                // tiles 3-7 get valores[4] = 4 and tiles 33-37 get valores[10] = 10.
                GameTrivia.casilla[i].valor = valores[1+aux];


            }

            for (int i = 1; i <= 2; i++)
            {
                GameTrivia.casilla[i].valor = valores[1+aux];
            
            }
            for (int i = 3; i <= 7; i++)
            {
                GameTrivia.casilla[i].valor = valores[2+aux];

            }
            for (int i = 8; i <= 12; i++)
            {
                GameTrivia.casilla[i].valor = valores[3+aux];

            }
            for (int i = 13; i <= 17; i++)
            {
                GameTrivia.casilla[i].valor = valores[4+aux];

            }
            for (int i = 18; i <= 22; i++)
            {
                GameTrivia.casilla[i].valor = valores[5+aux];

            }
            for (int i = 23; i <= 27; i++)
            {
                GameTrivia.casilla[i].valor = valores[6+aux];

            }
            for (int i = 28; i <= 32; i++)
            {
                GameTrivia.casilla[i].valor = valores[7+aux];

            }
            for (int i = 33; i <= 37; i++)
            {
                GameTrivia.casilla[i].valor = valores[8+aux];

            }
        }
        /// <summary>
        /// Posiciona la camara en la posicion y rotacion de la casilla.
        /// </summary>
        /// <param name="camara">Posicion de la camara al llegar a la casilla.</param>
        /// <param name="velocidad">Velocidad del movimiento.</param>
        /// <returns>Devuelte true siempre (mejorable).</returns>
        public bool mueve(Vector3 camara, int velocidad)
        {
           
            Vector3 camaraMove = new Vector3();
            // The target is the tile of the player whose turn it is. The tile's 2D posicion.X maps
            // to camera X, and posicion.Y plus 30 maps to camera Z.
            Vector2 playerMove = GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion;

            
            // The step is the gap between the camara argument and the target, divided by
            // velocidad, so it shrinks as the camera closes in.
            camaraMove.X = (camara.X -  playerMove.X) / velocidad;
            // The step is made positive because the comparisons below pick the direction.
            // velocidad must be nonzero, since float division by 0 gives infinite or NaN steps.
            if(camaraMove.X<0){camaraMove.X=camaraMove.X*(-1);}
            
            camaraMove.Z = (camara.Z - (playerMove.Y + 30)) / velocidad;
            if(camaraMove.Z<0){camaraMove.Z=camaraMove.Z*(-1);}

            // The height target is a fixed 32 for every tile.
            camaraMove.Y = (camara.Y - 32) / velocidad;
            if(camaraMove.Y<0){camaraMove.Y=camaraMove.Y*(-1);}
            
            // This step uses the current rotation, so each call removes 1/velocidad of the
            // remaining gap to 0.5. For example, Y at 0.99 with velocidad 10 gives a step of
            // 0.049, leaving Y at 0.941.
            float rotations = (GameTrivia.camara.viewRotation.Y - 0.5f) / velocidad;


            //Translacion de la camara hacia la posicion indicada.
            if (GameTrivia.camara.viewPosition.X < GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X)
            {
                GameTrivia.camara.viewPosition.X += camaraMove.X;
               
            }
            if (GameTrivia.camara.viewPosition.X > GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.X)
            {
                GameTrivia.camara.viewPosition.X -= camaraMove.X;
                
            }



            if (GameTrivia.camara.viewPosition.Z < GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y + 30)
            {
                GameTrivia.camara.viewPosition.Z += camaraMove.Z;
            }
            if (GameTrivia.camara.viewPosition.Z > GameTrivia.casilla[GameTrivia.player[GameTrivia.partida.turno].Casilla].posicion.Y + 30)
            {
                GameTrivia.camara.viewPosition.Z -= camaraMove.Z;
            }


            // An axis already equal to its target stays unchanged, because neither comparison
            // holds.
            if (GameTrivia.camara.viewPosition.Y < 32)
            {
                GameTrivia.camara.viewPosition.Y += camaraMove.Y;
            }
            if (GameTrivia.camara.viewPosition.Y > 32)
            {
                GameTrivia.camara.viewPosition.Y -= camaraMove.Y;
            }


            GameTrivia.camara.viewRotation.Y -= rotations;
            GameTrivia.camara.viewRotation.X = -3.2f;
            

            return true;
        }
        /// <summary>
        /// Posiciona la camara en el mapa cuando se termina el turno.
        /// </summary>
        /// <returns>Devuelve true siempre.</returns>
        public bool vuelve()
        {
            Vector3 camaraMove = new Vector3();
            // When X is above -55.93, each call moves it 1/20 of the gap toward that value. For
            // example, X at 44.07 gives a step of 5, leaving X at 39.07.
            camaraMove.X = (GameTrivia.camara.viewPosition.X + 55.93f) / 20;
            if (camaraMove.X < 0) { camaraMove.X = camaraMove.X * (-1); }


            // When Y is below 57.19, it rises by 1/20 of the gap each call. From Y 32 the step is
            // about 1.26, giving about 33.26.
            camaraMove.Y = (GameTrivia.camara.viewPosition.Y - 57.19f) / 20;
            if (camaraMove.Y < 0) { camaraMove.Y = camaraMove.Y * (-1); }


            GameTrivia.camara.viewPosition.X -= camaraMove.X;
            GameTrivia.camara.viewPosition.Y += camaraMove.Y;
            // Z and the rotation are set at once, so only X and Y ease over repeated calls.
            GameTrivia.camara.viewPosition.Z = 55.39f;

            GameTrivia.camara.viewRotation.X = -3.9f;
            GameTrivia.camara.viewRotation.Y = 0.8f;
            return true;
        }

        public bool vuelveFin()
        {
            Vector3 camaraMove = new Vector3();
            // This uses the same easing as vuelve but divides by 2000, so each step is 1/100 of
            // vuelve's. From X 44.07 the step is 0.05.
            camaraMove.X = (GameTrivia.camara.viewPosition.X + 55.93f) / 2000;
            if (camaraMove.X < 0) { camaraMove.X = camaraMove.X * (-1); }


            camaraMove.Y = (GameTrivia.camara.viewPosition.Y - 57.19f) / 2000;
            if (camaraMove.Y < 0) { camaraMove.Y = camaraMove.Y * (-1); }


            GameTrivia.camara.viewPosition.X -= camaraMove.X;
            GameTrivia.camara.viewPosition.Y += camaraMove.Y;
            GameTrivia.camara.viewPosition.Z = 55.39f;

            GameTrivia.camara.viewRotation.X = -3.9f;
            GameTrivia.camara.viewRotation.Y = 0.8f;
            return true;
        }
        #endregion

    }
}
