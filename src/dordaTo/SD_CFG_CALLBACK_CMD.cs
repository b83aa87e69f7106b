/*
 * Defines one callback command, with CONFIG_CHANGED as an alias of CONFIG_OR_STATUS_CHANGED; both
 * are zero.
 */
namespace dordaTo {
    public enum SD_CFG_CALLBACK_CMD
    {
        CONFIG_OR_STATUS_CHANGED,
        CONFIG_CHANGED = CONFIG_OR_STATUS_CHANGED
    }
}
