-- main: the table XLuaAgent reads after require 'Lua/Main'. Each function is called by the
-- XLuaAgent method of the same name and keeps what it was last called with in main.last.
-- main.onRpcMsg is set by XLuaAgent.Init.

main = {}
main.last = {}

function main.LuaAngleCenter(args)
    main.last.LuaAngleCenter = args
end

function main.LuaAssetsApply(args)
    main.last.LuaAssetsApply = args
end

function main.LuaAssetsRestore(args)
    main.last.LuaAssetsRestore = args
end

function main.LuaClickButton(args)
    main.last.LuaClickButton = args
end

function main.LuaCenterOn(args)
    main.last.LuaCenterOn = args
end

function main.LuaConfirmMenuSelected(args)
    main.last.LuaConfirmMenuSelected = args
end

function main.LuaDialog(args)
    main.last.LuaDialog = args
end

function main.LuaDragView(args)
    main.last.LuaDragView = args
end

function main.LuaDynamicGridChange(args)
    main.last.LuaDynamicGridChange = args
end

function main.LuaDynamicList(args)
    main.last.LuaDynamicList = args
end

function main.LuaDynamicListItem(args)
    main.last.LuaDynamicListItem = args
end

function main.LuaEnteredNewGrid(args)
    main.last.LuaEnteredNewGrid = args
end

function main.LuaClickFrame(args)
    main.last.LuaClickFrame = args
end

function main.LuaGridItem(args)
    main.last.LuaGridItem = args
end

function main.LuaImagePlay(args)
    main.last.LuaImagePlay = args
end

function main.LuaInputChange(args)
    main.last.LuaInputChange = args
end

function main.LuaMask(args)
    main.last.LuaMask = args
end

function main.LuaPopupList(args)
    main.last.LuaPopupList = args
end

function main.LuaScrollBar(args)
    main.last.LuaScrollBar = args
end

function main.LuaScrollView(args)
    main.last.LuaScrollView = args
end

function main.LuaScrollViewItem(args)
    main.last.LuaScrollViewItem = args
end

function main.LuaSliderChange(args)
    main.last.LuaSliderChange = args
end

function main.LuaSliderPlay(args)
    main.last.LuaSliderPlay = args
end

function main.LuaClickToggle(args)
    main.last.LuaClickToggle = args
end

function main.LuaUIPlay(args)
    main.last.LuaUIPlay = args
end

function main.LuaWrapContent(args)
    main.last.LuaWrapContent = args
end

function main.LuaOne(luaPath, args)
    main.last.LuaOne = { luaPath = luaPath, args = args }
end

function main.LuaConnectToServer(host, port)
    main.last.LuaConnectToServer = { host = host, port = port }
end
