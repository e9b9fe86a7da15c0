/*
 * Wraps named elements from the control's markup behind plain properties and logs any failure
 * while loading that markup. Text and fontWeight read and write txt, HorizontalAlignment reads and
 * writes lbl, and the two tooltip properties read and write extTooltip's HeaderText and BodyText.
 */
using log4net;
using System;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for InfoLabel.xaml
    /// </summary>
    public partial class InfoLabel : UserControl
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Properties

        public string Text
        {
            get
            {
                return txt.Text;
            }
            set
            {
                txt.Text = value;
            }
        }

        public System.Windows.FontWeight fontWeight
        {
            get
            {
                return txt.FontWeight;
            }
            set
            {
                txt.FontWeight = value;
            }
        }

        /// <summary>
        /// Hides the inherited FrameworkElement property of the same name, so callers holding an
        /// InfoLabel-typed reference change lbl, while callers using a base-type reference change
        /// the control's own alignment.
        /// </summary>
        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return lbl.HorizontalAlignment;
            }
            set
            {
                lbl.HorizontalAlignment = value;
            }
        }

        public string TooltipHeaderText
        {
            get
            {
                return extTooltip.HeaderText;
            }
            set
            {
                extTooltip.HeaderText = value;
            }
        }

        public string TooltipBodyText
        {
            get
            {
                return extTooltip.BodyText;
            }
            set
            {
                extTooltip.BodyText = value;
            }
        }

        #endregion

        public InfoLabel()
        {
            try
            {
                // The named elements are only assigned here, so the properties above must not be
                // used before this call returns.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is logged and then thrown again, so construction still fails after
                // logging.
                logger.Error("Error loading InfoLabel", ex);
                throw ex;
            }
        }
    }
}
