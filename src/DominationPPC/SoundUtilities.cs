/*
 * Plays one of several WAV files embedded in the assembly as manifest resources, picked by
 * SoundEffect value, unless Global.SfxVolume is zero. PlaySound maps the effect to a resource
 * name, and GetEmbeddedSound opens that resource as a stream for Sound.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace DominationPPC
{
    /// <summary>
    /// Summary description for SoundUtilities.
    /// </summary>
    public class SoundUtilities
    {
        public SoundUtilities()
        {
        }

        #region " Playing Sound Stuff"
        public void PlaySound(SoundEffect sfx)
        {
            if (Global.SfxVolume != 0)
            {
                string filePath;
                Sound s;

                switch (sfx)
                {
                    // BubblePop and any unlisted effect both use the explosion sound.
                    case SoundEffect.BubblePop:
                        filePath = "DominationPPC.Sounds.Explosion.wav";
                        break;
                    case SoundEffect.Applause:
                        filePath = "DominationPPC.Sounds.Clap.wav";
                        break;
                    case SoundEffect.GameOver:
                        filePath = "DominationPPC.Sounds.GameOver.wav";
                        break;
                    case SoundEffect.WrongMove:
                        filePath = "DominationPPC.Sounds.WrongMove.wav";
                        break;
                    default:
                        filePath = "DominationPPC.Sounds.Explosion.wav";
                        break;
                }
                s = new Sound(GetEmbeddedSound(filePath));
                s.Play();
            }
        }
        private Stream GetEmbeddedSound(string filenamePath)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The name must match the embedded resource name exactly; a name that matches nothing
            // gives null.
            Stream strm = asm.GetManifestResourceStream(filenamePath);
            if (strm == null)
            {
                // A missing resource is reported and triggers a debugger break, but null is still
                // returned to PlaySound.
                MessageBox.Show("File " + filenamePath + " not embedded correctly!");
                System.Diagnostics.Debugger.Break();
            }
            return strm;
        }
        #endregion
    }
}
