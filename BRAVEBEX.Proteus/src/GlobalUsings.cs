// Types that the code names without the namespace they live in.
global using ColorHelper = BRAVEBEX.Windows.Utilities.ColorHelper;
global using Base64Compressor = BRAVEBEX.IO.Base64Compressor;
