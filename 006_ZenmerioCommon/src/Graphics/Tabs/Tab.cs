/*
 * Base for tabs. Subclasses supply the tab type and the root screen context. The icon resource
 * names are all built from DisplayString unless overridden.
 */
using System;

using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts; 


namespace Zenmerio.Common.Graphics.Tabs { 
	public abstract class Tab {
		public abstract TabType TabType {
			get; 
		}
		
		protected Tab() {
            
			// nothing needed here.
		}
		
		public virtual string DisplayString {
			get {
                return "Untitled Tab"; 
            }			
		}
		
        protected virtual string BitmapFilename { 
            get { 
                string name = BitmapNameCore;
                return name + ".png"; 
            } 
        }
        
        /// <summary>
        /// Lower-cases the display string and turns spaces into underscores. Example: "Untitled
        /// Tab" becomes "untitled_tab", giving BitmapPathPrefix "TabBarIcons.untitled_tab" and
        /// BitmapPath "TabBarIcons.untitled_tab.png".
        /// </summary>
        public virtual string BitmapNameCore { 
            get {
                string oldName = DisplayString;
                string lowerCase = oldName.ToLowerInvariant(); 
                string newName = lowerCase.Replace(" ", "_"); 
                return newName;
            } 
        }

        public virtual string BitmapPathPrefix { 
            get {
                string name = BitmapNameCore;
                return "TabBarIcons." + name; 
            }
        }

        public virtual string BitmapPath {
			get {
                string fileName = BitmapFilename; 
                return "TabBarIcons." + fileName; 
            }
        }

        /// <returns>The root context.</returns>
        public abstract IScreenContext GetRootContext(IMainContext mc);
		
	}
	
	

}
