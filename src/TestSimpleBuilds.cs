using System.Windows.Forms;

public class TestSimpleBuilds {
    /// <summary>
    /// Results are all discarded; the folder listing runs only when the test file exists.
    /// </summary>
    public static void Run() {   	
                
    	//TEST: FILE - success - "[Path exists] check on Windows & Mac/Linux(posix?)"    	
    	if (Utils_File.Filename_Exists("C:\\A\\Test.txt") == true) {    		
    		Utils_File.Filename_GetList("C:\\A");    		
    	}
    	
    	//TEST: FORM - success? - "[user control - ComboBox]"
    	new Custom_ComboBox("Test");
    	
    	new DataGridView();    	
	}
}
