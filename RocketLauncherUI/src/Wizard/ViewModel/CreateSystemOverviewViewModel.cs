/*
 * Final wizard page that shows the collected choices; it always validates, and on completion hands
 * the shared NewGameSystem to the main window to add the system to the database.
 */
using System;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Wizard.ViewModel
{
    public class CreateSystemOverviewViewModel : MainWizardPageViewModelBase
    {
        #region Constructor
        public CreateSystemOverviewViewModel(NewGameSystem data)
            : base(data)
        {
        }

        #endregion

        public override string DisplayName
        {
            get { return RocketLauncher.UI.Resources.Strings.NewSystem_Overview; }
        }

        public new NewGameSystem Data { get { return (NewGameSystem)base.Data; } }

      
        #region Public Methods

        internal override Boolean IsValid()
        {
            return true;
        }


        /// <summary>
        /// A false result keeps the wizard open, since the wizard closes only when this returns
        /// true.
        /// </summary>
        public override Boolean  wizardCompleted()
        {
 	        Boolean  res = BaseWindow.instance.AddNewSystemToDatabase(Data);
     
            return res;
	    }
        #endregion
    }

}
