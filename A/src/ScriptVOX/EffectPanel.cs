/*
 * A base user control for effect editors. It keeps the current EffectItem in a protected field
 * that the public Effect property only reads. Its virtual members do nothing, returning an empty
 * description and a null image, until a derived panel overrides them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using ZalriDor.ScreenplayViewer;
using System.Speech.Synthesis;

namespace ScriptVOX
{
    public class EffectPanel : UserControl
    {
        // Fields
        protected EffectItem effect = null;
        private System.ComponentModel.IContainer components;

        // Methods
        public EffectPanel()
        {
            this.InitializeComponent();
        }

        public EffectItem Effect
        {
            get
            {
                return this.effect;
            }
        }

        /// <summary>
        /// The base version leaves the effect field unchanged, so Effect stays null unless an
        /// override assigns it.
        /// </summary>
        public virtual void SetEffect(EffectItem effect)
        {
        }

        public virtual void ResetEffect()
        {
        }

        public virtual string GetEffectDescription()
        {
            return string.Empty;
        }

        public virtual Image GetEffectImage()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
