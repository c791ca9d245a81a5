/*
 * Fades two lights of the shared rig GameTrivia.rig once per update according to
 * GameTrivia.partida.estado. In states 4 and 8 both intensities sink toward their floors, and in
 * any other state below 9 they climb back toward 2.0 and 0.5. Outside state 8, the colour of light
 * 1 also shifts near the end of the match, and changes are committed inside try/catch blocks. From
 * state 9 on nothing is touched, not even base.Update.
 */
using System;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Shadows;



namespace trivia
{
    public class luces : GameComponent
    {
        /// <summary>
        /// Direction of the X oscillation: true while X is falling.
        /// </summary>
        bool atras;
        Random random = new Random();
        /// <summary>
        /// Starting colour. In the last five rounds of the match, Y and Z fade towards 0 while X oscillates
        /// between about 0.1 and 0.9.
        /// </summary>
        Vector3 color = new Vector3(0.96f, 0.85f, 0.39f);
        /// <summary>
        /// Intensity of light 1. It drops 0.008 per update while above 0.1 and rises 0.01 while
        /// below 2.0, so it can pass either bound by one step.
        /// </summary>
        float intensidad = 2.0f;
        /// <summary>
        /// Intensity of light 0. It drops 0.001 per update while above 0 and rises 0.005 while
        /// below 0.5, so a full fade from 0.5 takes about 500 updates.
        /// </summary>
        float intensidad2 = 0.5f;
        public luces(Game game)
            : base(game)
        {

        }

        public override void Initialize()
        {

            
            base.Initialize();

        }
        public override void Update(GameTime gameTime)
        {
            
            if (GameTrivia.partida.estado < 9)
            {
                
                // State 8 writes the intensities without a try/catch and skips the colour shift.
                if (GameTrivia.partida.estado == 8)
                {
                    if (intensidad > 0.1) intensidad -= 0.008f;
                    if (intensidad2 > 0.0) intensidad2 -= 0.001f;
                    GameTrivia.rig.LightGroups[0].Lights[1].Intensity = intensidad;
                    GameTrivia.rig.LightGroups[0].Lights[0].Intensity = intensidad2;
                    GameTrivia.rig.CommitChanges();
                }
                else
                {
                    if (GameTrivia.partida.estado == 4)
                    {
                        if (intensidad > 0.1) intensidad -= 0.008f;
                        if (intensidad2 > 0.0) intensidad2 -= 0.001f;
                    }
                    else
                    {
                        if (intensidad < 2.0) intensidad += 0.01f;
                        if (intensidad2 < 0.5) intensidad2 += 0.005f;
                    }
                    // True once turnosJugados + 5 >= turnos; with turnos 20, this holds from
                    // turnosJugados 15 onward.
                    if (!(GameTrivia.partida.turnosJugados + 5 < GameTrivia.partida.turnos))
                    {
                        if (color.Y > 0) color.Y -= 0.001f;
                        if (color.Z > 0) color.Z -= 0.001f;
                        if (atras)
                        {
                            // At 0.01 per update, a sweep between 0.9 and 0.1 takes about 80
                            // updates.
                            if (color.X >= 0.1f)
                            {
                                color.X -= 0.01f;
                            }
                            else
                            {
                                atras = false;
                            }

                        }
                        else
                        {
                            if (color.X <= 0.9f)
                            {
                                color.X += 0.01f;
                            }
                            else
                            {
                                atras = true;
                            }
                        }
                        // A failing rig access is written to debug output, and the intensity
                        // update below still runs.
                        try
                        {

                            GameTrivia.rig.LightGroups[0].Lights[1].DiffuseColor = color;


                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Debug.WriteLine(ex);
                        }
                    }
                    // Both intensities go out in a single CommitChanges, and any exception is
                    // logged instead of propagating out of Update.
                    try
                    {
                        GameTrivia.rig.LightGroups[0].Lights[1].Intensity = intensidad;
                        GameTrivia.rig.LightGroups[0].Lights[0].Intensity = intensidad2;
                        GameTrivia.rig.CommitChanges();
                        
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex);
                    }

                }

            
            
          
            base.Update(gameTime);
            }
        }
    }
}
