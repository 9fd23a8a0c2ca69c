// Types that the code names without the namespace they live in.
global using Base64Compressor = BRAVEBEX.IO.Base64Compressor;
