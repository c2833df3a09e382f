/*
 * Computes a menu step height of 25, scaled down to 80 percent on an Android 3 platform when the
 * app is not in side mode.
 */
using System;
using kairo.unity.ui;
using StringBuilder = System.Text.StringBuilder;


namespace form {
	public partial class SubForm : MyFormBase {
		
		
		private int GetMenuStepY(){
		bool isAndroid=IApplication.GetProperty("Platform").IndexOf("Android 3")!=-1;
		bool isSide=IApplication.GetCurrentApp().IsSide();
			// With Android 3 and not side mode, the result is 25*80/100 = 20; any other case gives
			// 25.
			int p1=isAndroid&&isSide==false?80:100;
			return 25*p1/100;
		}
		
	
	}
}
