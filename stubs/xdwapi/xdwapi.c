int XDW_Finalize(void* r){return 0;}
